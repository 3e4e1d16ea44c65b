using UnityEngine;

public class MouseInteraction : MonoBehaviour{
    public Texture2D cursorArrow;

    // Start is called before the first frame update
    void Start(){
        // Hotspot zero puts the click point at the texture's top-left corner.
        Cursor.SetCursor(cursorArrow, Vector2.zero, CursorMode.ForceSoftware);
    }
}
