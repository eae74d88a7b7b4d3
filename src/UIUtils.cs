/*
 * Helpers for Unity UI: resizing a parent's child list to a count, detecting a focused text field,
 * and clearing selection.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIUtils
{

    public static void BalancePrefabs(GameObject prefab, int num, Transform parent)
    {
        for (int i = parent.childCount; i < num; i++)
        {
            var c = GameObject.Instantiate(prefab);
            c.transform.SetParent(parent, false);
        }
        // Removes surplus children from the end; with 5 children and num 3, indices 4 and 3 go.
        for (int i = parent.childCount - 1; i >= num; i--)
        {
            GameObject.Destroy(parent.GetChild(i).gameObject);
        }
    }

    public static bool AnyInputActive()
    {
        return Selectable.allSelectables.Any(a => a is InputField field && field.isFocused);
    }

    public static void DeselectCarefully()
    {
        // Skipped while any mouse button is held.
        if (!Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2)) {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
