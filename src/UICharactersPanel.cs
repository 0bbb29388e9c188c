using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// The characters panel, shown and hidden by its button.
    /// </summary>
    public class UICharactersPanel : MonoBehaviour
    {
        public void ShowOrHide()
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }
    }
}
