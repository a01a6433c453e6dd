/*
 * Draws a closed outline around the mask. The child transforms give the corners, and each call to
 * RenderOutline replaces the previous outline object with a new FastLineRenderer line that has one
 * segment per corner. The line colour is chosen once in Start from the current level's world.
 * GetPoints separately returns the positions of every object tagged MaskPoint. While renderOutline
 * is set, the outline is rebuilt every frame.
 */
using System.Collections.Generic;
using DigitalRuby.FastLineRenderer;
using UnityEngine;

public class MeshPoints : MonoBehaviour 
{

    public FastLineRenderer LineRenderer;

    public bool renderOutline;

    public Color outlineColor;

    void Start()
    {
        // Default colour, kept for levels 40 and above, where no band matches.
        outlineColor = HexToColor("eab8fd");

        // Levels fall into bands of ten; CurrentLevel 15 fails the first test and takes the second
        // colour.
        if (GameController.Instance.CurrentLevel < 10) {
            outlineColor = HexToColor("eab8fd"); //Light Purple
        }
        else if (GameController.Instance.CurrentLevel < 20) {
            outlineColor = HexToColor("fecacb"); //Light Pink
        }
        else if (GameController.Instance.CurrentLevel < 30) {
            outlineColor = HexToColor("8b8dd4"); //Light Blue
        }
        else if (GameController.Instance.CurrentLevel < 40) {
            outlineColor = HexToColor("d98551"); //Light Orange
        }

        RenderOutline();
    }

    public List<Vector2> GetPoints()
    {
        // Searches the whole scene by tag, so the points need not be children of this object.
        GameObject[] maskPoints = GameObject.FindGameObjectsWithTag("MaskPoint");

        List<Vector2> maskPointsNew = new List<Vector2>();

        foreach (GameObject point in maskPoints)
        {
            // z is dropped; only x and y feed the mask.
            maskPointsNew.Add(new Vector2(point.transform.position.x, point.transform.position.y));
        }

        return maskPointsNew;
    }

    public void RenderOutline()
    {
        // Needs at least one child, because maskPoints[0] is read after the loop.
        List<Vector3> maskPoints = new List<Vector3>();

        // Corners come from the children in hierarchy order, which is the order in which the
        // segments connect.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Transform child = this.transform.GetChild(i);
            maskPoints.Add(child.position);
        }

        // Finds any earlier outline by name and destroys it, so repeated calls leave only one
        // outline object.
        GameObject outlineDestroy = GameObject.Find("OutlineLineCreated");
        DestroyImmediate(outlineDestroy);

        GameObject outline = new GameObject("OutlineLineCreated");
        // The LineRenderer field serves as the template for the new line, which is parented under
        // the new object.
        FastLineRenderer newLine = FastLineRenderer.CreateWithParent(outline, LineRenderer);

        FastLineRendererProperties props = new FastLineRendererProperties();
        props.LineJoin = FastLineRendererLineJoin.AdjustPosition;
        props.Radius = 0.02f;
        props.Color = outlineColor;
        props.Velocity = Vector3.zero;
        props.AngularVelocity = 0.0f;

        // For corners A, B, C this appends A→B, B→C and C→A.
        for (int i = 0; i < maskPoints.Count; i++)
        {
            props.Start = maskPoints[i];

            if (i == maskPoints.Count - 1)
            {
                props.End = maskPoints[0];
            }
            else
            {
                props.End = maskPoints[i + 1];
            }

            newLine.AppendLine(props);
        }

        //reconnect the final point to the first point to form a loop.
        props.Start = maskPoints[0];
        newLine.AppendLine(props);

        newLine.EndLine(props);
        newLine.Apply(false);
    }

    void Update()
    {
        if(renderOutline)
        {
            RenderOutline();
        }
    }

    /// <summary>
    /// Reads three two-digit hex pairs as red, green and blue, with full alpha. The string needs at
    /// least six hex digits and no leading '#'.
    /// </summary>
    private Color HexToColor(string hex) {
        byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }
}
