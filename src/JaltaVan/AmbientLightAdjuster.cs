/*
 * Forces scene ambient light to the chosen color every frame, in edit mode too.
 */
using UnityEngine;

namespace JaltaVan
{
	[ExecuteInEditMode]
	public class AmbientLightAdjuster : MonoBehaviour
	{
		public Color ambientLightColor =  Color.red;
		void Update()
		{
			RenderSettings.ambientLight = ambientLightColor;
		}
	}
}
