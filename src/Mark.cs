using UnityEngine;

/// <summary>
/// The quest mark. StepManager shows it when a step offers a choice; its button opens the choice.
/// </summary>
public class Mark : MonoBehaviour
{
}
