/*
 * Fixed list of tiles that share one recycle handler, applied on Add, to every tile on Reset, and
 * each frame to tiles left behind.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ObjectPool
{
	List<TileObject> pool;

	private Action<TileObject> handler;

	public ObjectPool(Action<TileObject> handler)
	{
		this.pool = new List<TileObject> ();
		this.handler = handler;
	}

	public void Add(TileObject obj)
	{
		this.pool.Add (obj);
		this.handler.Invoke (obj);
	}

	public void Reset()
	{
		ApplyAction (this.handler);
	}

	public void ApplyAction(Action<TileObject> action)
	{
		TileObject obj;
		for (int i = 0; i < this.pool.Count; i++) 
		{
			obj = this.pool[i];
			action.Invoke (obj);
		}
	}

	public void Update()
	{
        float cameraY = Camera.main.transform.position.y;
        // Tiles more than 10 units below the camera are recycled; with the camera at y 30, any
        // tile below y 20 goes.
        float startY = cameraY - 10f;
		
		TileObject obj;
		for(int i = 0;i < this.pool.Count;i++)
		{
			obj = this.pool [i];
			if(obj.GO.transform.position.y < startY)
			{
				handler.Invoke (obj);
			}
		}
	}
}
