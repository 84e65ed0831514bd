// A stand-in for TextMeshPro, with only what the game's scripts and the player call.
namespace TMPro;

public class TMP_Text : UnityEngine.MonoBehaviour
{
    public string text;
}
