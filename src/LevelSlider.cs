/*
 * Writes the sibling Slider's current value into the handle label whenever invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSlider : MonoBehaviour {

    public Text handleTextObj;

    public void UpdateSliderValueText() {
        handleTextObj.text = GetComponent<Slider>().value.ToString();
    }
}
