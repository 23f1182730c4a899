/*
 * Enumerates three object-collection modes with explicit values zero through two.
 */
using UnityEngine;

namespace UnityEngine.AI
{
    public enum CollectObjects
    {
        All = 0,
        Volume = 1,
        Children = 2,
    }
}
