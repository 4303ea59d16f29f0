/*
 * Works out which hex tiles the local player can see and passes the result to the fog layer. A
 * rebuild first hides the tiles around every friendly unit, every lit light and the friendly base.
 * It then reveals them again by casting straight lines from each source's tile to each point on a
 * ring at its sight range. A line stops at the first non-active tile or at a failing lookup. The
 * server treats PlayerOne tags as friendly and any other peer treats PlayerTwo tags as friendly.
 * Start must run before any rebuild, since it looks up the grid and fog, and each rebuild flushes
 * the fog once with ApplyChanges.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SightClass : MonoBehaviour
{
	/// <summary>
	/// Grid owner found by object name; its hexGridV2 array is indexed [x, y] with the same
	/// coordinates that units, lights and the base store in locationX and locationY.
	/// </summary>
	private MapGeneration tileScript;

	/// <summary>
	/// Fog layer found by tag; ShowVisibility marks tiles transparent on it, and both rebuilds
	/// flush those marks at their end.
	/// </summary>
	private FogOfWarClass fog;
	
	private void Start()
	{
		tileScript = GameObject.Find("MapGenerator").GetComponent<MapGeneration>();
		this.fog = GameObject.FindGameObjectWithTag("Fog").GetComponent<FogOfWarClass>();
	}

	public void GatherVisibility()
	{
		// AllBuffered runs the rebuild on every peer now and on peers that connect later; each
		// peer picks its own side from its peerType, so one call refreshes both players' views.
		this.networkView.RPC("NetworkGatherVisibility", RPCMode.AllBuffered);
	}

    /// <summary>
    /// Local-only rebuild that leaves one unit out of the show pass, so a unit about to be
    /// destroyed no longer reveals tiles even while it still carries its tag.
    /// </summary>
    public void GatherVisibility(GameObject dead)
	{
        GameObject[] go;

        // Side follows the network role: the server's units carry PlayerOne, a client's PlayerTwo.
        if (Network.peerType == NetworkPeerType.Server)
        {
            go = GameObject.FindGameObjectsWithTag("PlayerOne");
        }
        else
        {
            go = GameObject.FindGameObjectsWithTag("PlayerTwo");
        }

        for (int i = 0; i < go.Length; i++)
        {
            // Hide pass first: every source is cleared before any is shown, so a tile seen by two
            // sources ends visible instead of depending on which source came last.
            RemoveVisibility(go[i].GetComponent<UnitBaseClass>().GetSightRange(), go[i].GetComponent<UnitBaseClass>().locationX, go[i].GetComponent<UnitBaseClass>().locationY);
        }

        GameObject[] lights;

        lights = GameObject.FindGameObjectsWithTag("Light");

        for (int i = 0; i < lights.Length; i++)
        {
            // A Light-tagged object without LightClass throws here; the empty catch skips that
            // object and the loop goes on.
            try
            {
                if (lights[i].GetComponent<LightClass>().lit)
                {
                    RemoveVisibility(lights[i].GetComponent<LightClass>().sightRange, lights[i].GetComponent<LightClass>().locationX, lights[i].GetComponent<LightClass>().locationY);
                }
            }
            catch
            {

            }
        }

        go = null;

        if (Network.peerType == NetworkPeerType.Server)
        {
            go = GameObject.FindGameObjectsWithTag("PlayerOneBase");
        }
        else
        {
            go = GameObject.FindGameObjectsWithTag("PlayerTwoBase");
        }

        // Only the first object with the base tag counts, always with range 12; with no base this
        // step is skipped.
        if (go.Length > 0)
        {
            RemoveVisibility(12, go[0].GetComponent<HomeBaseScript>().locationX, go[0].GetComponent<HomeBaseScript>().locationY);
        }

		if (Network.peerType == NetworkPeerType.Server)
        {
            go = GameObject.FindGameObjectsWithTag("PlayerOne");
        }
        else
        {
            go = GameObject.FindGameObjectsWithTag("PlayerTwo");
        }

        for (int i = 0; i < go.Length; i++)
        {
            // Compared by reference; the excluded unit's area was still hidden above, and a null
            // argument excludes nothing.
            if (go[i] != dead)
            {
				ShowVisibility(go[i].GetComponent<UnitBaseClass>().GetSightRange(), go[i].GetComponent<UnitBaseClass>().locationX, go[i].GetComponent<UnitBaseClass>().locationY);
            }
        }

        lights = GameObject.FindGameObjectsWithTag("Light");

        for (int i = 0; i < lights.Length; i++)
        {
            try
            {
                if (lights[i].GetComponent<LightClass>().lit)
                {
                    ShowVisibility(lights[i].GetComponent<LightClass>().sightRange, lights[i].GetComponent<LightClass>().locationX, lights[i].GetComponent<LightClass>().locationY);
                }
            }
            catch
            {

            }
        }

        go = null;

        if (Network.peerType == NetworkPeerType.Server)
        {
            go = GameObject.FindGameObjectsWithTag("PlayerOneBase");
        }
        else
        {
            go = GameObject.FindGameObjectsWithTag("PlayerTwoBase");
        }

        if (go.Length > 0)
        {
            ShowVisibility(12, go[0].GetComponent<HomeBaseScript>().locationX, go[0].GetComponent<HomeBaseScript>().locationY);
        }

		// All SetTransparent marks from the show pass are applied to the fog in one call here.
		this.fog.ApplyChanges();
	}
	
	/// <summary>
	/// Reached through GatherVisibility's RPC; same passes as the local overload but no unit is
	/// left out.
	/// </summary>
	[RPC]
	private void NetworkGatherVisibility()
	{
        GameObject[] go;

        if (Network.peerType == NetworkPeerType.Server)
        {
            go = GameObject.FindGameObjectsWithTag("PlayerOne");
        }
        else
        {
            go = GameObject.FindGameObjectsWithTag("PlayerTwo");
        }

        for (int i = 0; i < go.Length; i++)
        {
            RemoveVisibility(go[i].GetComponent<UnitBaseClass>().GetSightRange(), go[i].GetComponent<UnitBaseClass>().locationX, go[i].GetComponent<UnitBaseClass>().locationY);
        }

        GameObject[] lights;

        lights = GameObject.FindGameObjectsWithTag("Light");

        for (int i = 0; i < lights.Length; i++)
        {
            try
            {
                if (lights[i].GetComponent<LightClass>().lit)
                {
                    RemoveVisibility(lights[i].GetComponent<LightClass>().sightRange, lights[i].GetComponent<LightClass>().locationX, lights[i].GetComponent<LightClass>().locationY);
                }
            }
            catch
            {

            }
        }

        go = null;

        if (Network.peerType == NetworkPeerType.Server)
        {
            go = GameObject.FindGameObjectsWithTag("PlayerOneBase");
        }
        else
        {
            go = GameObject.FindGameObjectsWithTag("PlayerTwoBase");
        }

        if (go.Length > 0)
        {
            RemoveVisibility(12, go[0].GetComponent<HomeBaseScript>().locationX, go[0].GetComponent<HomeBaseScript>().locationY);
        }

        if (Network.peerType == NetworkPeerType.Server)
        {
            go = GameObject.FindGameObjectsWithTag("PlayerOne");
        }
        else
        {
            go = GameObject.FindGameObjectsWithTag("PlayerTwo");
        }

        for (int i = 0; i < go.Length; i++)
        {
            ShowVisibility(go[i].GetComponent<UnitBaseClass>().GetSightRange(), go[i].GetComponent<UnitBaseClass>().locationX, go[i].GetComponent<UnitBaseClass>().locationY);
        }

        lights = GameObject.FindGameObjectsWithTag("Light");

        for (int i = 0; i < lights.Length; i++)
        {
            try
            {
                if (lights[i].GetComponent<LightClass>().lit)
                {
                    ShowVisibility(lights[i].GetComponent<LightClass>().sightRange, lights[i].GetComponent<LightClass>().locationX, lights[i].GetComponent<LightClass>().locationY);
                }
            }
            catch
            {

            }
        }

        go = null;

        if (Network.peerType == NetworkPeerType.Server)
        {
            go = GameObject.FindGameObjectsWithTag("PlayerOneBase");
        }
        else
        {
            go = GameObject.FindGameObjectsWithTag("PlayerTwoBase");
        }

        if (go.Length > 0)
        {
            ShowVisibility(12, go[0].GetComponent<HomeBaseScript>().locationX, go[0].GetComponent<HomeBaseScript>().locationY);
        }

		// Flushes the fog once, after every source has been shown.
		this.fog.ApplyChanges();
	}

	/// <summary>
	/// Sets visible false across the grid without calling TileUpdate; SetTile does that refresh
	/// over the same bounds.
	/// </summary>
	public void ClearSight()
	{
		GameObject[,] hexGridV2 = this.tileScript.hexGridV2;
		for (int i = 0; i < this.tileScript.GetLength(); i++)
		{
			// Column bound is width plus half the length with integer division, e.g. length 10 and
			// width 20 give columns 0 to 24; null cells are skipped.
			for (int j = 0; j < this.tileScript.GetWidth() + this.tileScript.GetLength() / 2; j++)
			{
				if (hexGridV2[i, j] != null)
				{
					hexGridV2[i, j].GetComponentInChildren<TileInfo>().visible = false;
				}
			}
		}
	}

	public void SetTile()
	{
		GameObject[,] hexGridV2 = this.tileScript.hexGridV2;
		for (int i = 0; i < this.tileScript.GetLength(); i++)
		{
			for (int j = 0; j < this.tileScript.GetWidth() + this.tileScript.GetLength() / 2; j++)
			{
				if (hexGridV2[i, j] != null)
				{
					// GetComponentInChildren is used here, while the visibility methods read the
					// tile's first child directly.
					hexGridV2[i, j].GetComponentInChildren<TileInfo>().TileUpdate();
				}
			}
		}
	}
	
	private void ShowVisibility(int distance, int locationX, int locationY)
	{
		GameObject[,] hexGridV2 = this.tileScript.hexGridV2;
		List<Point> list = new List<Point>();
		// The ring starts distance tiles along +x from the centre.
		int ringX = locationX + distance;
		int ringY = locationY;
		// A source stored at (0,0) reveals nothing, not even its own tile.
		if (locationX == 0 && locationY == 0)
		{
			return;
		}
		hexGridV2[locationX, locationY].transform.GetChild(0).transform.GetComponent<TileInfo>().visible = true;
		hexGridV2[locationX, locationY].transform.GetChild(0).transform.GetComponent<TileInfo>().TileUpdate();
		// Walks six sides of distance steps each, giving 6*distance points that end back on the
		// start; e.g. distance 2 at (5,5) starts at (7,5) and visits (6,6), (5,7), (4,7), (3,7),
		// (3,6), (3,5), (4,4), (5,3), (6,3), (7,3), (7,4), (7,5). Distance 0 adds no points, so
		// only the centre is shown.
		for (int i = 0; i < 6; i++)
		{
			for (int j = 0; j < distance; j++)
			{
				switch (i)
				{
					case 0:
					ringX--;
					ringY++;
					break;
					case 1:
					ringX--;
					break;
					case 2:
					ringY--;
					break;
					case 3:
					ringX++;
					ringY--;
					break;
					case 4:
					ringX++;
					break;
					case 5:
					ringY++;
					break;
				}
				Point item;
				item.x = ringX;
				item.y = ringY;
				list.Add(item);
			}
		}
		int x = locationX;
		int y = locationY;
		// Cube coordinates: z is chosen so x+y+z = 0, and hex distance is then half the sum of the
		// three absolute differences.
		int z = -x - y;
		for (int k = 0; k < list.Count; k++)
		{
			int x2 = list[k].x;
			int y2 = list[k].y;
			int z2 = -x2 - y2;
			// For every ring point this equals distance: (5,5) to (6,6) gives (1+1+2)/2 = 2.
			float steps = (Math.Abs(x - x2) + Math.Abs(z - z2) + Math.Abs(y - y2)) / 2f;
			// Step l moves l/steps of the way from centre to ring point, rounding each axis to the
			// nearest cell, so l = steps lands on the ring point itself.
			for (int l = 1; l <= steps; l++)
			{
				try
				{
					GameObject tile = hexGridV2[(int)Math.Round(x * (1f - l / steps) + x2 * (l / steps)), (int)Math.Round(y * (1f - l / steps) + y2 * (l / steps))];
					// A null cell is passed over without ending the line.
					if (tile != null)
					{
						// Active tiles let the line continue; a non-active tile is revealed itself
						// and then ends the line, so tiles behind it stay hidden.
						if (tile.transform.GetChild(0).GetComponent<TileInfo>().activeTile)
						{
							tile.transform.GetChild(0).transform.GetComponent<TileInfo>().visible = true;
							tile.transform.GetChild(0).transform.GetComponent<TileInfo>().TileUpdate();
							fog.SetTransparent(tile.transform.GetChild(0).transform.GetComponent<TileInfo>().x, tile.transform.GetChild(0).transform.GetComponent<TileInfo>().y, true);
						}
						else
						{
							tile.transform.GetChild(0).transform.GetComponent<TileInfo>().visible = true;
							tile.transform.GetChild(0).transform.GetComponent<TileInfo>().TileUpdate();
							fog.SetTransparent(tile.transform.GetChild(0).transform.GetComponent<TileInfo>().x, tile.transform.GetChild(0).transform.GetComponent<TileInfo>().y, true);
							break;
						}
					}
				}
				catch
				{
					// An index outside the grid, or a tile lacking its child or TileInfo, ends
					// this line only; the remaining ring points are still traced.
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Traces the same ring and lines as ShowVisibility but clears visible and makes no fog call;
	/// it has no (0,0) early return, and a failing centre lookup is swallowed by the try.
	/// </summary>
	public void RemoveVisibility(int distance, int locationX, int locationY)
	{
		GameObject[,] hexGridV2 = this.tileScript.hexGridV2;
		List<Point> list = new List<Point>();
		int ringX = locationX + distance;
		int ringY = locationY;
		try
		{
			hexGridV2[locationX, locationY].transform.GetChild(0).transform.GetComponent<TileInfo>().visible = false;
			hexGridV2[locationX, locationY].transform.GetChild(0).transform.GetComponent<TileInfo>().TileUpdate();
		}
		catch
		{
		}
		for (int i = 0; i < 6; i++)
		{
			for (int j = 0; j < distance; j++)
			{
				switch (i)
				{
					case 0:
					ringX--;
					ringY++;
					break;
					case 1:
					ringX--;
					break;
					case 2:
					ringY--;
					break;
					case 3:
					ringX++;
					ringY--;
					break;
					case 4:
					ringX++;
					break;
					case 5:
					ringY++;
					break;
				}
				Point item;
				item.x = ringX;
				item.y = ringY;
				list.Add(item);
			}
		}
		int x = locationX;
		int y = locationY;
		int z = -x - y;
		for (int k = 0; k < list.Count; k++)
		{
			int x2 = list[k].x;
			int y2 = list[k].y;
			int z2 = -x2 - y2;
			float steps = (Math.Abs(x - x2) + Math.Abs(z - z2) + Math.Abs(y - y2)) / 2f;
			for (int l = 1; l <= steps; l++)
			{
				try
				{
					GameObject tile = hexGridV2[(int)Math.Round(x * (1f - l / steps) + x2 * (l / steps)), (int)Math.Round(y * (1f - l / steps) + y2 * (l / steps))];
					if (tile != null)
					{
						if (tile.transform.GetChild(0).GetComponent<TileInfo>().activeTile)
						{
							tile.transform.GetChild(0).transform.GetComponent<TileInfo>().visible = false;
							tile.transform.GetChild(0).transform.GetComponent<TileInfo>().TileUpdate();
						}
						else
						{
							tile.transform.GetChild(0).transform.GetComponent<TileInfo>().visible = false;
							tile.transform.GetChild(0).transform.GetComponent<TileInfo>().TileUpdate();
							// Stops at the same non-active tile where the show pass stops, so hide
							// and show cover identical cells for equal inputs.
							break;
						}
					}
				}
				catch
				{
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Ring coordinate pair; being a struct, each Add stores its own copy, so reusing item in the
	/// loop is sound.
	/// </summary>
	private struct Point
	{
		public int x;
		public int y;
	}
}
