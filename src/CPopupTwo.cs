/*
 * Two-button popup built on CPopupOne. The static openers load the prefab, name the object after
 * the header and initialize it; Open also returns the component. Button two reports index 2 to the
 * close callback before destroying the popup.
 */
using UnityEngine;

public class CPopupTwo : CPopupOne
{
    private const string RESOURCE_NAME = "Popup/Two";
    private const string OBJECT_NAME = "+ P2: ";

    public UILabel ButtonLabel2;

    /// <summary>
    /// The new modifier hides CPopupOne's openers, so calls through CPopupTwo load this prefab.
    /// </summary>
    public new static void vOpen(string p_strHeader = "", string p_strBody = "", string p_strButton1 = "", string p_strButton2 = "", bool p_fCanCancel = true, Callback<int> p_cbClosed = null)
    {
        GameObject t_Object = (GameObject)Instantiate(Resources.Load<GameObject>(RESOURCE_NAME), Vector3.zero, Quaternion.identity);
        CPopupTwo t_PopupTwo = t_Object.GetComponent<CPopupTwo>();

        // A header of "Quit" names the object "+ P2: Quit".
        t_Object.name = OBJECT_NAME + p_strHeader;
        t_PopupTwo.vInitialize(p_strHeader, p_strBody, p_strButton1, p_strButton2, p_fCanCancel, p_cbClosed);
    }

    public new static CPopupTwo Open(string p_strHeader = "", string p_strBody = "", string p_strButton1 = "", string p_strButton2 = "", bool p_fCanCancel = true, Callback<int> p_cbClosed = null)
    {
        GameObject t_Object = (GameObject)Instantiate(Resources.Load<GameObject>(RESOURCE_NAME), Vector3.zero, Quaternion.identity);
        CPopupTwo t_PopupTwo = t_Object.GetComponent<CPopupTwo>();

        t_Object.name = OBJECT_NAME + p_strHeader;
        t_PopupTwo.vInitialize(p_strHeader, p_strBody, p_strButton1, p_strButton2, p_fCanCancel, p_cbClosed);
        return t_PopupTwo;
    }

    protected void vInitialize(string p_strHeader, string p_strBody, string p_strButton1, string p_strButton2, bool p_fCanCancel, Callback<int> p_cbClosed)
    {
        // The base overload handles header, body, first button and callback; the second label is
        // set only when one is assigned.
        vInitialize(p_strHeader, p_strBody, p_strButton1, p_fCanCancel, p_cbClosed);
        if (ButtonLabel2 != null)
        {
            ButtonLabel2.text = p_strButton2;
        }
    }

    public void vButton2()
    {
        // The callback is optional; when it is null the popup is destroyed without reporting a
        // button.
        if (m_cbClose != null)
        {
            m_cbClose(2);
        }

        vDestroy();
    }
}
