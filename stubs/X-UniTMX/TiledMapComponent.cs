// Stand-in for X-UniTMX (outside code): reads a TMX map and instantiates the prefab that each map object's type names, one world unit a tile.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

namespace X_UniTMX
{
	public class TiledMapComponent : MonoBehaviour
	{
		public TextAsset MapTMX;

		// What the last Initialize made.
		List<GameObject> made = new List<GameObject>();

		public void Initialize(Action onFinished)
		{
			// Destroy runs at the end of the frame, so the old objects are also taken out of the scene now.
			foreach (GameObject old in made)
			{
				if (old == null)
					continue;
				old.SetActive(false);
				old.transform.parent = null;
				Destroy(old);
			}
			made.Clear();

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(MapTMX.text);
			XmlElement map = doc.DocumentElement;
			int width = Int(map, "width"), height = Int(map, "height");
			float tileWidth = Int(map, "tilewidth"), tileHeight = Int(map, "tileheight");

			foreach (XmlElement obj in map.SelectNodes("objectgroup/object"))
			{
				GameObject prefab = (GameObject)Resources.Load("Prefabs/" + obj.GetAttribute("type"));

				float col = Mathf.Floor(Float(obj, "x") / tileWidth);
				float row = Mathf.Floor(Float(obj, "y") / tileHeight);
				Vector3 position = new Vector3(col - width / 2f + 0.5f, height / 2f - row - 0.5f, 0);

				GameObject copy = Instantiate(prefab, position, Quaternion.identity);
				copy.transform.parent = transform;
				made.Add(copy);
			}
			Debug.Log("[map] " + made.Count + " objects");

			if (onFinished != null)
				onFinished();
		}

		static int Int(XmlElement e, string name)
		{
			return int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture);
		}

		static float Float(XmlElement e, string name)
		{
			return float.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture);
		}
	}
}
