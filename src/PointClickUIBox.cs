/*
 * Fills a UI box's name label and a number / total counter, so SetName(3, 10) shows "3 / 10". It
 * fires the Resolve trigger on the first Animator found among its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointClickUIBox : MonoBehaviour 
{
    public Text numberInfo;
    public Text nameInfo;

    public void SetName(string name)
    {
        this.nameInfo.text = name;
    }

    public void SetName(int number, int total)
    {
        this.numberInfo.text = number + " / " + total;
    }

    public void EraseName()
    {
        this.GetComponentInChildren<Text>().text = string.Empty;
    }

    public void Resolve()
    {
        this.GetComponentInChildren<Animator>().SetTrigger("Resolve");
    }
}
