/// <summary>
/// Holds a y and z float pair, derived from UnityEngine.Object.
/// </summary>
internal class TrackInfo : UnityEngine.Object
{
    public float m_y;
    public float m_z;
}
