// Stand-in for the Standard Assets motion blur.
namespace UnityStandardAssets.ImageEffects;

/// <summary>
/// Blurs nothing here, unlike the Standard Assets effect.
/// </summary>
public class MotionBlur : UnityEngine.Component { }
