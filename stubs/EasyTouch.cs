// Stand-in for the EasyTouch asset: only the type that Finger.cs names.
public class EasyTouch
{
    public enum GestureType { }
}
