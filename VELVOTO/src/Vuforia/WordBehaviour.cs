namespace Vuforia
{
    /// <summary>
    /// This MonoBehaviour implements the Content Placement mechanism for Word targets.
    /// </summary>
    public class WordBehaviour : WordAbstractBehaviour
    {
    }
}
