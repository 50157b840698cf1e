// Stand-in for the Easy Touch Controls joystick: there is no touch screen, so an axis reads the value
// that the host set for it in Input.axes.
public static class ETCInput
{
    public static float GetAxis(string axisName) => UnityEngine.Input.GetAxis(axisName);
}
