namespace Framework
{
    /// <summary>
    /// How CameraShake moves the camera: anywhere within a sphere, or side to side along the
    /// camera's right axis, its up axis, or both.
    /// </summary>
    public enum ShakeMode
    {
        Sphere,
        Horizonal,
        Vertical,
        Screen,
    }
}
