namespace Cyderio.Point
{
	/// <summary>
	/// What the listener proxy hands on from the Java point listener.
	/// </summary>
	public interface CyderioPointCallback {
		void onReceivePoint(int point);
		void onErrorReceivePoint(string message);
		void onResultPoint(int point);
		void onErrorResultPoint(string message);
	}
}
