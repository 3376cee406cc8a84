/// <summary>
/// Touch callbacks for begin, move and end; each receives a TouchInfo and returns a bool.
/// </summary>
public interface ITouchListener
{
    bool OnTouchBegan(TouchInfo info);
    bool OnTouchMoved(TouchInfo info);
    bool OnTouchEnded(TouchInfo info);
}
