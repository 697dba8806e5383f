using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns the hover text yellow and back to white, but only while the option is enabled, so a greyed
/// text keeps its grey.
/// </summary>
public class TextHighlight : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Text theText;  //For any text change we need to make
    private bool optionEnabled = true; //Is this an enabled button?

    //When user hovers over a button...
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(optionEnabled)
            theText.color = Color.yellow;
    }

    //When user exits a button attempted hover...
    public void OnPointerExit(PointerEventData eventData)
    {
        if(optionEnabled)
            theText.color = Color.white;
    }

    //External class can send a signal to enable or disable
    public void EnableOption(bool input)
    {
        optionEnabled = input;
    }
}
