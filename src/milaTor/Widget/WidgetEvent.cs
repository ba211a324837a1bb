/*
 * Declares a parameterless UnityEvent subclass marked serializable so Unity can serialize fields
 * of it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace milaTor.Widget
{
    [Serializable]
    public class WidgetEvent : UnityEvent { }
}
