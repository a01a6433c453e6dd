using System;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.FastLineRenderer
{
    #region specific types
    // from this stack overflow post: http://stackoverflow.com/questions/35523009/cant-serialize-generic-list
    // bizarre bug where unity can't serialize List<GameObject>, have to create a wrapper class

    [System.Serializable]
    public class ReorderableList_GameObject : ReorderableList<GameObject>
    {
    }

    /// <summary>
    /// Nested list of Transform
    /// </summary>
    [System.Serializable]
    public class ReorderableList_Transform : ReorderableList<Transform>
    {
    }

    /// <summary>
    /// Nested list of Vector3
    /// </summary>
    [System.Serializable]
    public class ReorderableList_Vector3 : ReorderableList<Vector3>
    {
    }

    /// <summary>
    /// Nested list of Rect
    /// </summary>
    [System.Serializable]
    public class ReorderableList_Rect : ReorderableList<Rect>
    {
    }

    /// <summary>
    /// Nested list of RectOffset
    /// </summary>
    [System.Serializable]
    public class ReorderableList_RectOffset : ReorderableList<RectOffset>
    {
    }

    /// <summary>
    /// Nested list of int
    /// </summary>
    [System.Serializable]
    public class ReorderableList_Int : ReorderableList<int>
    {
    }

    /// <summary>
    /// Nested list of float
    /// </summary>
    [System.Serializable]
    public class ReorderableList_Float : ReorderableList<float>
    {
    }

    /// <summary>
    /// Nested list of string
    /// </summary>
    [System.Serializable]
    public class ReorderableList_String : ReorderableList<string>
    {
    }
    #endregion

    #region generic
    /// <summary>
    /// Generic serializable list
    /// </summary>
    /// <typeparam name="T">Type</typeparam>
    [System.Serializable]
    public class ReorderableList<T> : ReorderableListBase
    {
        /// <summary>
        /// The list
        /// </summary>
        public List<T> List;
    }

    /// <summary>
    /// Empty base so editor code can treat every ReorderableList of any element type through one
    /// non-generic type.
    /// </summary>
    [System.Serializable]
    public class ReorderableListBase
    {
    }

    /// <summary>
    /// When applied to a ReorderableList_* field, allows the list to be shown in the editor
    /// and the items of the list to be reordered
    /// </summary>
    public class ReorderableListAttribute : PropertyAttribute
    {
        /// <summary>
        /// Tooltip is stored for the editor drawer to show beside the reorderable list.
        /// </summary>
        public ReorderableListAttribute(string tooltip) : base()
        {
            this.Tooltip = tooltip;
        }

        public string Tooltip { get; private set; }
    }
    #endregion
}
