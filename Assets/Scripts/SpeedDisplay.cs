using UnityEngine;
using TMPro; // Make sure TextMeshPro is imported

public class SpeedDisplay : MonoBehaviour
{
    public Fly flyScript;         // Reference to the Fly script
    public TMP_Text speedText;   // Reference to TextMeshPro UI

    /// <summary>
    /// Reads flySpeed, which Fly updates only in FixedUpdate, so the value can repeat across
    /// frames.
    /// </summary>
    void Update()
    {
        if (flyScript != null && speedText != null)
        {
            // Format the speed to 2 decimal places
            speedText.text = $"Speed: {flyScript.flySpeed:F2}";
        }
    }
}
