/*
 * Rotates random lines from CardManager.Instance.desList through two Text labels. Start fills both
 * with different lines. After an initial 8-second wait, and every 8 seconds after that, SetNewText
 * slides a fresh line in from x = 1500 on one label while the other slides out to -1500,
 * alternating labels via swap.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextSpin : MonoBehaviour {

    public Text spinText, spinText2;
    private int index, index2;
    private bool swap = true;
    // Use this for initialization
    void Start() {
        index = Random.Range(0, CardManager.Instance.desList.Length);
        index2 = Random.Range(0, CardManager.Instance.desList.Length);
        // desList needs at least two entries or this loop never ends, since Random.Range with ints
        // excludes the upper bound.
        while (index2 == index) {
            index2 = Random.Range(0, CardManager.Instance.desList.Length);
        }
        spinText2.text = CardManager.Instance.desList[index2];
        spinText.text = CardManager.Instance.desList[index];
        InvokeRepeating("SetNewText", 8, 8);
    }
    void SetNewText() {
        if (swap) {
            index2 = Random.Range(0, CardManager.Instance.desList.Length);
            // The incoming line must differ from the one on spinText, which is still visible as it
            // slides out.
            while (index2 == index) {
                index2 = Random.Range(0, CardManager.Instance.desList.Length);
            }
            spinText2.text = CardManager.Instance.desList[index2];
            spinText2.transform.localPosition = new Vector2(1500, spinText2.transform.localPosition.y);
            LeanTween.moveLocalX(spinText2.gameObject, 0, 0.5f);
            LeanTween.moveLocalX(spinText.gameObject, -1500, 0.5f);
        } else {
            index = Random.Range(0, CardManager.Instance.desList.Length);
            while (index2 == index) {
                index = Random.Range(0, CardManager.Instance.desList.Length);
            }
            spinText.transform.localPosition = new Vector2(1500, spinText.transform.localPosition.y);
            spinText.text = CardManager.Instance.desList[index];
            LeanTween.moveLocalX(spinText.gameObject, 0, 0.5f);
            LeanTween.moveLocalX(spinText2.gameObject, -1500, 0.5f);
        }
        swap = !swap;
    }
    void Update() {

    }
}
