/*
 * Shows a barricade's health as world-space text and can hide itself by deactivating its object.
 */
namespace Selrolor.Zombicide.Ingame
{
    using Selrolor.Zombicide.UI;
    using UnityEngine;

    public class BarricadeHealthDisplay : MonoBehaviour
    {
        [SerializeField]
        private TMPro.TextMeshPro healthText;

        // Use this for initialization
        private void Start()
        {
            // Runs once on start, so the text sits upright whatever rotation it spawned with.
            transform.rotation = Quaternion.identity;
        }
        
        public void UpdateHealth(int healthPoints)
        {
            healthText.text = string.Empty + UINumbersConverter.Convert(healthPoints);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
