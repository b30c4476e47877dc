// Stand-in for the first-person kit (the vp_ classes): only the members that src/ calls, and the
// use key (vp_FPInput.Use) that the example aims at an object. No movement, camera control or HUD.
using System.Collections.Generic;
using UnityEngine;

public class vp_ItemType : Object { }

public class vp_PlayerEventHandler : MonoBehaviour
{
    // Nothing in src/ has event methods to bind, so registering keeps no state.
    public void Register(object target) { }
    public void Unregister(object target) { }
}

public class vp_FPPlayerEventHandler : vp_PlayerEventHandler
{
    public vp_Value<bool> Pause = new vp_Value<bool>();
    public vp_Message<string> HUDTextPickupUsed = new vp_Message<string>("HUDTextPickupUsed");
    public vp_Message<string> HUDTextGrab = new vp_Message<string>("HUDTextGrab");
    public vp_Message<float> TimeDialog = new vp_Message<float>("TimeDialog");
    public vp_Message<bool> Wind = new vp_Message<bool>("Wind");
}

public class vp_Value<T>
{
    T value;
    public T Get() => value;
    public void Set(T v) { value = v; }
}

public class vp_Message<T>
{
    readonly string name;
    public vp_Message(string name) { this.name = name; }
    public void Send(T value) => Host.Print($"message {name}: {value}");
}

/// <summary>The player: the object tagged Player.</summary>
public static class vp_LocalPlayer
{
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    public static vp_FPPlayerEventHandler EventHandler => Player.GetComponent<vp_FPPlayerEventHandler>();
    public static vp_PlayerInventory Inventory => Player.GetComponent<vp_PlayerInventory>();
    public static vp_FPCamera Camera => Player.GetComponentInChildren<vp_FPCamera>();
}

public class vp_PlayerInventory : MonoBehaviour
{
    public List<vp_ItemType> items = new List<vp_ItemType>();

    public bool TryGiveItem(vp_ItemType type, int id)
    {
        items.Add(type);
        return true;
    }

    public bool TryRemoveItem(vp_ItemType type, int id) => items.Remove(type);
}

public class vp_FPCamera : MonoBehaviour
{
    public float ShakeSpeed;
    public Vector3 ShakeAmplitude;
    public void SetRotation(Vector3 eulerAngles) { transform.eulerAngles = eulerAngles; }
}

public class vp_FPInput : MonoBehaviour
{
    /// <summary>The use key aimed at target: shows the prompt of the interactable on it or on a child,
    /// and tries it, when input is on and the interactable's collider is enabled.</summary>
    public bool Use(GameObject target)
    {
        vp_Interactable item = target.GetComponentInChildren<vp_Interactable>();
        if (!enabled || item == null || !item.GetComponent<Collider>().enabled) return false;
        Host.Print($"{target.name}: {item.InteractText}");
        return item.TryInteract(GetComponent<vp_FPPlayerEventHandler>());
    }
}

public class vp_FPPlayerDamageHandler : MonoBehaviour
{
    public void Die() => Host.Print(name + " dies");
}

public class vp_Interactable : MonoBehaviour
{
    public float InteractDistance;
    public string InteractText = "";
    protected vp_PlayerEventHandler m_Player;

    protected virtual void Start() { }

    public virtual bool TryInteract(vp_PlayerEventHandler player) => false;

    protected virtual void OnEnable()
    {
        if (m_Player != null) m_Player.Register(this);
    }

    protected virtual void OnDisable()
    {
        if (m_Player != null) m_Player.Unregister(this);
    }
}
