/// <summary>
/// Static dialog helpers with fixed results: the string dialog returns the given default, setup has
/// no effect, and the overlay reports neither active nor canceled.
/// </summary>
public class WebNativeDialog
{
    public static string OpenNativeStringDialog(string title,string defaultValue)
    {
        return defaultValue;
    }

    public static void SetUpOverlayDialog(string title, string defaultValue, string okBtnText, string cancelBtnText)
    {
        
    }

    public static bool IsOverlayDialogActive()
    {
        return false;
    }

    public static bool IsOverlayDialogCanceled()
    {
        return false;
    }

    public static string GetOverlayDialogValue() {
        return "";
    }
}
