/*
 * A level-select button. It shows its level number, greys out and disables itself while locked,
 * and asks UIControl to start its level when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Passcell : MonoBehaviour
{
    public UIControl uiControl;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private bool isUnLock;
    public int PassID { get; private set; }
    public void SetPassCellInfo(int passId, bool _isUnLock)
    {
        PassID = passId;
        isUnLock = _isUnLock;

        // Needs a child named "Text" that has a Text component, otherwise this throws.
        Text passText = transform.Find("Text").GetComponent<Text>();
        // The label is one-based: passId 0 shows "1".
        passText.text = (passId + 1).ToString();

        var passButton = GetComponent<Button>();
        passButton.interactable = isUnLock;

        if (_isUnLock)
        {
            passText.color = Color.black;

        }
        else
        {
            passText.color = Color.gray;
        }
    }

    public void ClickEvent()
    {
        // This repeats the interactable guard, so a locked cell never starts a level.
        if (isUnLock)
        {
            uiControl.PlayGame(PassID);
        }
    }
}
