/*
 * Returns one cached panel per type. It searches the static cache, then the scene, then
 * instantiates the resource named UI/ plus the type name, and caches whichever it finds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelManager : MonoBehaviour {
    static List<Panel> panels = new List<Panel>();

    public static Panel GetInstance(Type panelType) {
        foreach (Panel p in panels) {
            if (p.GetType() == panelType && p != null) {
                return p;
            }
        }
        UnityEngine.Object obj = FindObjectOfType(panelType);
        if (obj != null) {
            panels.Add(obj as Panel);
            return obj as Panel;
        }
        GameObject panel = Instantiate(Resources.Load("UI/" + panelType)) as GameObject;
        panels.Add(panel.GetComponent(panelType) as Panel);
        return panels[panels.Count - 1];
    }
}
