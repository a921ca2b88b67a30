namespace Cyderio.AD.Popup
{
    /// <summary>
    /// What the listener proxy hands on from the Java popup listener, with the popup's type.
    /// </summary>
    public interface CyderioAdPopupCallback
    {
        void adNotFound(string type);
        void onDismiss(string type);
        void requestClose(string type);
        void joinCampaign(string type);
    }
}
