using UnityEngine;

/// <summary>
/// Colour grading of the stereo view: blends two lookup textures by an alpha. There is no grading
/// shader here, so it only keeps what it is given.
/// </summary>
public class VELVOTOCameraPostRender : MonoBehaviour
{
    private Texture2D _firstLUT;
    private Texture2D _secondLUT;
    private float _lutLerpAlpha;

    public void SetupLUT(Texture2D firstLUT, Texture2D secondLUT)
    {
        _firstLUT = firstLUT;
        _secondLUT = secondLUT;
    }

    public void SetLUTLerpAlpha(float alpha)
    {
        _lutLerpAlpha = alpha;
    }
}
