/*
 * Extends the UI InputField with configurable dialog texts and a choice between a prompt popup and
 * an HTML overlay.
 */
using UnityEngine.UI;

public class WebGLNativeInputField : InputField
{
    public string m_DialogTitle = "Input Text";
    public string m_DialogOkBtn = "OK";
    public string m_DialogCancelBtn = "Cancel";
    public enum EDialogType
    {
        PromptPopup,
        OverlayHtml
    }

    public EDialogType m_DialogType = EDialogType.OverlayHtml;
    
}
