using UnityEngine;

public class CanvasScaler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        RectTransform rectTransform = GetComponent<RectTransform>();

        // Calculando as medidas que devem ser utilizadas
        float height = rectTransform.rect.height;
        // Width follows the camera aspect at the current height, e.g. height 1080 with 16:9 gives
        // 1920.
        float width = height * Camera.main.aspect;

        // Atualizando o tamanho
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);

    }

}
