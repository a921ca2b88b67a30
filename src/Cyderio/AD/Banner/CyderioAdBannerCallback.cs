namespace Cyderio.AD.Banner
{
    /// <summary>
    /// What the listener proxy hands on from the Java banner listener.
    /// </summary>
    public interface CyderioAdBannerCallback
    {
        void adNotFound();
        void onBannerReceive();
    }
}
