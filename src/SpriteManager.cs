using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the ship's sprite for its heading, one of eight 45-degree steps, and makes it blink while
/// the ship fires.
/// </summary>
public class SpriteManager : MonoBehaviour
{
    // N=0 NE=1 E=2 SE=3 S=4 SW=5 W=6 NW=7
    //presentano le sprite della nave in formato .png
    public Sprite[] spritesShip = new Sprite[8];

    private SpriteRenderer spriteRenderer;
    private Ship thisShip;

    // Ship.Start may set the route before this script's Start, so the references are taken here.
    void Awake()
    {
        thisShip = this.gameObject.GetComponent<Ship>();
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
    }

    /*
     * Mostra la sprite della direzione della nave.
     * N=0 NE=1 E=2 SE=3 S=4 SW=5 W=6 NW=7
     */
    public void UpdateSprite()
    {
        int direction = Mathf.RoundToInt(Quaternion.LookRotation(thisShip.Route).eulerAngles.y / 45) % 8;
        spriteRenderer.sprite = spritesShip[direction];
    }

    public void BlinkForSeconds(int seconds)
    {
        StartCoroutine(Blink(seconds));
    }

    // Switches the renderer every quarter of a second and leaves it shown at the end.
    IEnumerator Blink(float seconds)
    {
        float end = Time.time + seconds;
        while (Time.time < end)
        {
            spriteRenderer.enabled = !spriteRenderer.enabled;
            yield return new WaitForSeconds(0.25f);
        }
        spriteRenderer.enabled = true;
    }
}
