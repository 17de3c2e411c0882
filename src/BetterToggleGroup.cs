using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// ToggleGroup that raises OnChange with the toggle that just became active.
/// </summary>
public class BetterToggleGroup : ToggleGroup
{
    public delegate void ChangedEventHandler(Toggle newActive);

    public event ChangedEventHandler OnChange;

    public void Start()
    {
        // Observe every toggle
        foreach (UnityEngine.Transform transform in gameObject.transform)
        {
            // Each direct child needs a Toggle. Otherwise GetComponent yields null and the
            // listener cannot be added.
            var t = transform.gameObject.GetComponent<Toggle>();
            
            // Trigger the every value changed.
            t.onValueChanged.AddListener(isSelected =>
            {
                // Deselect events are ignored, so one switch raises OnChange once instead of
                // twice.
                if (isSelected == false)
                    return;
                
                var active = Active();
                
                // Send any events with the new active toggle.
                DoOnChange(active);
            });
        }
    }
    
    public Toggle Active()
    {
        // Null when no toggle is on.
        return ActiveToggles().FirstOrDefault();
    }

    // If it's subclassed, you can override this to run custom functionality.
    protected virtual void DoOnChange(Toggle newactive)
    {
        if (OnChange != null)
            OnChange(newactive);
    }
}
