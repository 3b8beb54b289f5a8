/*
 * GameObject helpers for hierarchy searches, bulk component changes, movement, parenting and
 * names. FindChild searches depth-first and returns the first name match or null. GetChildren
 * lists children in pre-order. The component helpers act on every component of the given Behaviour
 * type found directly on the object.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameObjectExtension {
    
    public static GameObject FindChild(this GameObject obj, string name, bool recursive = true) {

        GameObject child = null;

        foreach (Transform child_tr in obj.transform) {
            if (child_tr.gameObject.name == name) {
                child = child_tr.gameObject;
            }
            else if (recursive) {
                // A match deep inside an earlier child wins over a directly matching later
                // sibling, because each subtree is searched before the next sibling.
                child = child_tr.gameObject.FindChild(name, recursive);
            }

            if (child != null) {
                break;
            }

        }

        return child;

    }

    public static List<GameObject> GetChildren(this GameObject obj, bool recursive) {

        List<GameObject> children = new List<GameObject>();

        foreach (Transform child_tr in obj.transform) {

            children.Add(child_tr.gameObject);

            if (recursive) {
                // Pre-order: each child is added before its descendants, so a parent always
                // precedes its subtree in the list.
                children.AddRange(child_tr.gameObject.GetChildren(recursive));
            }

        }

        return children;

    }

    public static void DisableComponentsOfType<Type>(this GameObject obj) where Type: Behaviour {

        Type[] Items = obj.GetComponents<Type>();

        foreach (Type comp in Items) {
            comp.enabled = false;
        }

    }

    public static void RemoveComponentsOfType<Type>(this GameObject obj) where Type : Behaviour {

        Type[] Items = obj.GetComponents<Type>();

        foreach (Type comp in Items) {
            // DestroyImmediate removes each component at once rather than at the end of the frame.
            GameObject.DestroyImmediate(comp);
        }

    }

    public static void MoveBy(this GameObject obj, float x, float y, float z) {
        obj.transform.position = obj.transform.position + new Vector3(x, y, z);
    }

    public static void MoveBy(this GameObject obj, Vector3 moveAmount) {
        obj.transform.position = obj.transform.position + moveAmount;
    }

    public static void ParentTo(this GameObject obj, GameObject newParent) {
        // Assigning transform.parent keeps the object's world position, so its local position
        // changes.
        obj.transform.parent = newParent.transform;
    }

    public static void ParentTo(this GameObject obj, MonoBehaviour newParent) {
        obj.transform.parent = newParent.transform;
    }

    public static string PreClonedName(this GameObject obj) {
        // Replace strips every occurrence of the suffix Unity appends to instantiated copies.
        return obj.name.Replace("(Clone)", string.Empty);
    }
}
