/*
 * Sizes a 2D box collider to a RectTransform once at Start, taking either component from the same
 * object when it isn't assigned; without both it does nothing.
 */
using UnityEngine;

public class SelfAdaption : MonoBehaviour {
    public RectTransform _TagetRect;
    public BoxCollider2D _BoxCollider;

    void Start () {


        if (_TagetRect == null)
        {
            _TagetRect = transform.GetComponent<RectTransform>();
        }

        if (_BoxCollider == null)
        {
            _BoxCollider = transform.GetComponent<BoxCollider2D>();
        }

        if (_TagetRect == null || _BoxCollider == null)
        {
            return;
        }

        _BoxCollider.size = _TagetRect.rect.size;
    }
	
	
}
