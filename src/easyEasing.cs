/// <summary>
/// Easing curves of time t over duration d. Each returns b at t=0 and b+c at t=d, so d must be
/// nonzero.
/// </summary>
public static class easyEasing
{
    public static float linearTween(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }

    public static float easeOutQuad(float t, float b, float c, float d)
    {
        t /= d;
        return -c * t * (t - 2) + b;
    }
}
