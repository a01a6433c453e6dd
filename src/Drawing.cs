/*
 * Draws a straight line in immediate-mode GUI by stretching and rotating a one-pixel texture.
 * Every overload fills in defaults (GUI.contentColor, width 1) and ends in the four-argument
 * Vector2 version. That version temporarily changes the shared GUI.matrix and GUI.color and
 * restores both before returning, so it is meant to be called from OnGUI code.
 */
using UnityEngine;

public class Drawing {
    public static Texture2D lineTex;

    public static void DrawLine(Rect rect) {
        DrawLine(rect, GUI.contentColor, 1.0f);
    }

    public static void DrawLine(Rect rect, Color color) {
        DrawLine(rect, color, 1.0f);
    }

    public static void DrawLine(Rect rect, float width) {
        DrawLine(rect, GUI.contentColor, width);
    }

    public static void DrawLine(Rect rect, Color color, float width) {
        // The rect is read as a segment from its top-left corner to the opposite corner, so a rect
        // of (10, 10, 30, 40) draws from (10, 10) to (40, 50).
        DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB) {
        DrawLine(pointA, pointB, GUI.contentColor, 1.0f);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) {
        DrawLine(pointA, pointB, color, 1.0f);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) {
        DrawLine(pointA, pointB, GUI.contentColor, width);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width) {
        Matrix4x4 savedMatrix = GUI.matrix;

        // One 1x1 texture is created on first use and shared by every later call.
        if (!lineTex) {
            lineTex = new Texture2D(1, 1);
        }

        Color savedColor = GUI.color;
        GUI.color = color;

        // Vector3.Angle is unsigned (0 to 180), so the direction of rotation has to be chosen
        // separately.
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);

        // GUI y grows downward, so a target above the start gets a negative angle: from (0, 10) to
        // (10, 0) the angle 45 becomes -45.
        if (pointA.y > pointB.y) {
            angle = -angle;
        }

        // Scaling by (length, width) turns the 1x1 pixel drawn at pointA into a bar as long as the
        // segment and as thick as width, and the rotation then turns it toward pointB.
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1.0f, 1.0f), lineTex);
        GUI.matrix = savedMatrix;
        GUI.color = savedColor;
    }
}
