using UnityEngine;
using DG.Tweening;

/// <summary>
/// Removes "DOTween has reached it max capacity of 200" warning
/// </summary>
public class DOTweenSettings : MonoBehaviour
{
    private void Awake()
    {
        // Raises DOTween capacity to 800 tweeners and 100 sequences when this object wakes.
        DOTween.SetTweensCapacity(800, 100);
    }
}
