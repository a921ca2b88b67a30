namespace Cyderio.Offerwall
{
	/// <summary>
	/// What the listener proxy hands on from the Java offerwall listener.
	/// </summary>
	public interface CyderioOfferwallCallback {
		void onOfferwallLoadComplete();
		void onOfferwallLoadError();
		void onOfferwallClosed();
	}
}
