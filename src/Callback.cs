/// <summary>
/// Parameterless callback, as handed to CShop.vOpenShop to run when the shop closes.
/// </summary>
public delegate void Callback();

/// <summary>
/// Callback with one value, such as a popup's button number or whether a profile load succeeded.
/// </summary>
public delegate void Callback<T>( T p_Value );
