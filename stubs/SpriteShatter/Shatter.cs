// A small replacement of the Sprite Shatter asset, not the asset: the sprite breaks into four pieces that
// fly apart and fall, and the object's own sprite and collider go off.
using UnityEngine;

namespace SpriteShatter
{
    public class Shatter : MonoBehaviour
    {
        public void shatter()
        {
            var sprite = GetComponent<SpriteRenderer>();
            for (int i = 0; i < 4; i++)
            {
                var piece = new GameObject(gameObject.name + " piece");
                piece.transform.position = transform.position;
                piece.AddComponent<SpriteRenderer>().color = sprite.color;
                piece.AddComponent<Rigidbody2D>().velocity = new Vector2(i % 2 == 0 ? -2 : 2, i < 2 ? 4 : 1);
            }
            sprite.enabled = false;
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
