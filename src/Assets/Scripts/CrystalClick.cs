/*
 * Passes a pointer click on this object to GameManager.ClickCrystal, which adds click-power mana.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CrystalClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        GameManager.Instance.ClickCrystal();
    }
}
