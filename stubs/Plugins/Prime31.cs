// Stand-in for the Prime31 plug-ins' shared helpers: Utils.logObject, also as an extension
// method, and P31Error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Prime31
{
    public class P31Error
    {
        public string message;
    }

    public static class Utils
    {
        /// <summary>
        /// Prints the object's contents: a dictionary's pairs, a list's items, or an object's
        /// public fields and properties.
        /// </summary>
        public static void logObject( this object p_Object )
        {
            Console.WriteLine( strDescribe( p_Object ) );
        }

        private static string strDescribe( object p_Object )
        {
            if( p_Object == null )
                return "null";
            if( p_Object is string || p_Object.GetType( ).IsPrimitive || p_Object is Enum )
                return p_Object.ToString( );

            List<string> t_lstParts = new List<string>( );
            if( p_Object is IDictionary t_dict )
            {
                foreach( DictionaryEntry t_Entry in t_dict )
                    t_lstParts.Add( t_Entry.Key + ": " + strDescribe( t_Entry.Value ) );
                return "{ " + string.Join( ", ", t_lstParts ) + " }";
            }
            if( p_Object is IEnumerable t_lst )
            {
                foreach( object t_Item in t_lst )
                    t_lstParts.Add( strDescribe( t_Item ) );
                return "[ " + string.Join( ", ", t_lstParts ) + " ]";
            }
            foreach( FieldInfo t_Field in p_Object.GetType( ).GetFields( BindingFlags.Public | BindingFlags.Instance ) )
                t_lstParts.Add( t_Field.Name + ": " + strDescribe( t_Field.GetValue( p_Object ) ) );
            foreach( PropertyInfo t_Property in p_Object.GetType( ).GetProperties( BindingFlags.Public | BindingFlags.Instance ) )
                t_lstParts.Add( t_Property.Name + ": " + strDescribe( t_Property.GetValue( p_Object ) ) );
            return "{ " + string.Join( ", ", t_lstParts ) + " }";
        }
    }
}
