namespace Cyderio.AD.Native
{
    /// <summary>
    /// What the listener proxy hands on from the Java native-ad listener.
    /// </summary>
    public interface CyderioAdNativeCallback
    {
        void adNotFound();
        void onReceive(string json);
        void onClickResult(bool result);
    }
}
