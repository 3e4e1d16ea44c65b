using UnityEngine;

[RequireComponent (typeof(Explodable))]
public class ExplodeOnClick : MonoBehaviour
{
    private Explodable _explodable;
    private OpenPack open;
    private FollowMouse fm;

    // Start is called before the first frame update
    void Start()
    {
        open = FindObjectOfType<OpenPack>();
        fm = FindObjectOfType<FollowMouse>();
        _explodable = GetComponent<Explodable>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs again on every frame for as long as destroyPack stays true.
        if (open.destroyPack)
        {
            _explodable.explode();
            fm.sondZipper.Stop();
        }
    }
}
