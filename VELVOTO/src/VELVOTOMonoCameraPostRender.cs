/// <summary>
/// Colour grading of the single view when VR mode is off; same blend as the stereo one.
/// </summary>
public class VELVOTOMonoCameraPostRender : VELVOTOCameraPostRender
{
}
