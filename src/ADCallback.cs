/// <summary>
/// Receiver of the rewarded video's events for ADManager.showVideo(ADCallback, int); index is the one
/// passed to showVideo. Its callers hand in the implementation.
/// </summary>
public interface ADCallback
{
    void onVideoComplete(int index);
    void onVideoFailed(int index);
    void onVideoClose(int index);
    void onVideoShow(int index);
}
