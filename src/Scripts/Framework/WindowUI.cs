/*
 * Base for panels that open or close on RegulatorUI window changes: the panel whose my_type
 * matches the new type opens, and the others close.
 */
using UnityEngine;

public class WindowUI : MonoBehaviour
{
    public WindowType my_type;
    public GameObject target_panel;
    public virtual void Awake() { }
    public virtual void Start()
    {
        // Overrides of Start must call base so that this subscription happens.
        RegulatorUI.Instance.window_change += Instance_window_change;
    }

    private void Instance_window_change(WindowType my)
    {
        if (my == my_type)
            Open();
        else
            Close();
    }

    public virtual void Open()
    {
        target_panel.SetActive(true);
    }
    public virtual void Close()
    {
        target_panel.SetActive(false);
    }
}
