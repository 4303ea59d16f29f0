using UnityEngine;

/// <summary>
/// Fog of war is held as a texture with one pixel per map tile. Black means unseen, clear means
/// visible, and half alpha means seen before. Changes only show after ApplyChanges.
/// </summary>
public class FogOfWarClass : MonoBehaviour {
    private Texture2D fogOfWar;
    public Texture2D alphaFOW;

    private Color paint;
    private Color halfPaint;

	// Use this for initialization
	void Start () {
        MapGeneration map = GameObject.Find("MapGenerator").GetComponent<MapGeneration>();

        paint = new Color(0, 0, 0,0);
        halfPaint = new Color(0, 0, 0, 0.5f) ;

        fogOfWar = new Texture2D(map.GetLength(), map.GetWidth());
        GameObject.FindGameObjectWithTag("Fog").renderer.material.mainTexture = fogOfWar;
        GameObject.Find("MiniFogOfWar").renderer.material.mainTexture = fogOfWar;
        // This only writes the pixels. The black only shows once ApplyChanges calls Apply.
        for (int i = 0; i < map.GetLength(); i++)
        {
            for (int j = 0; j < map.GetWidth(); j++)
            {
                fogOfWar.SetPixel(i, j, Color.black);
            }
        }
        
	}

    // Update is called once per frame
    void Update()
    {
        
    }
	
    //Applies the changes to the texture
    public void ApplyChanges()
    {
        fogOfWar.Apply();
    }

    //Visual representation for enemy units
    public void SetBlack(float tileX, float tileY)
    {
        // This turns world coordinates back into a tile index. On odd rows the y is offset by
        // 1.125 before dividing by 2.25. For example, y 3.375 gives (3.375-1.125)/2.25 = 1.
        int x = (int)(tileX / 1.125f);
        int y = (int)((tileY % 2.25f) > 0 ? (tileY - 1.125f) / 2.25f : tileY / 2.25f);
        fogOfWar.SetPixel(x, y, Color.black);
    }

    public void SetTransparent(float tileX, float tileY, bool visible)
    {
        int x = (int)(tileX / 1.125f);
        int y = (int)((tileY % 2.25f) >0 ? (tileY - 1.125f) / 2.25f : tileY / 2.25f);
        if (visible)
            fogOfWar.SetPixel(x, y, paint);
        else
            fogOfWar.SetPixel(x, y, halfPaint);
    }
}
