/*
 * An empty component with no fields or behaviour.
 */
using DigitalRuby.FastLineRenderer;
using UnityEngine;

public class OutlineRenderer : MonoBehaviour 
{
}
