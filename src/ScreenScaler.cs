using UnityEngine;

public class ScreenScaler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        // Obtendo a largura do sprite e a altura

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        float cameraHeight = Camera.main.orthographicSize * 2f;
        // Visible width is height times the screen aspect; scaling by it over the sprite's size
        // makes the sprite fill the view.
        float cameraWeight = cameraHeight / Screen.height * Screen.width;

        // Calculando a nova escala
        transform.localScale = new Vector3(cameraWeight / spriteRenderer.sprite.bounds.size.x, 
                                           cameraHeight / spriteRenderer.sprite.bounds.size.y, 
                                           1f);

    }

}
