/*
 * One cell of a 6x6 touch grid. It keeps its row and column, shows its "Image" child while
 * selected, and on a touch toggles itself and then asks UIControl to check for a win.
 */
using UnityEngine;

public class TouchCell : MonoBehaviour
{
    public UIControl uiControl;
    void Awake()
    {
        _isSelected = false;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private bool _isSelected;

    public int Row { get; private set; }
    public int Col { get; private set; }

    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            // Needs a child named "Image". Its active flag mirrors the selection, so the visual
            // and stored states stay in step.
            if (value)
            {
                transform.Find("Image").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Image").gameObject.SetActive(false);
            }
            _isSelected = value;
        }
    }

    public void SetPosInfo(int r, int c)
    {
        Row = r;
        Col = c;
    }

    public void TouchCellEvent()
    {
        // The toggle happens before the callback so that the win check sees the new state.
        IsSelected = !IsSelected;

        uiControl.TouchCellTouchEvent();
    }
}
