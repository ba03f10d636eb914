/*
 * An empty component with no members beyond MonoBehaviour's.
 */
using UnityEngine;

public class ImageSlot : MonoBehaviour
{
}
