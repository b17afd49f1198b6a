/*
 * Adds extension helpers for Unity transforms and components. Random and Clamp forward to Util.
 */
using UnityEngine;

public static class Exteinsions
{
	public static T FindComponentOfChild<T>( this MonoBehaviour self, string name) where T : UnityEngine.Component
	{
		return self.transform.FindChild( name ).GetComponent<T>();
	}

	public static bool IsAncestorOf( this Transform self, Transform check )
	{
		if ( check == null ) return false;

		// The returned array includes self, which the loop skips, so true means check is a strict
		// descendant of self.
		var allChildren = self.GetComponentsInChildren<Transform>();
		foreach ( var child in allChildren )
		{
			if ( child != self )
			{
				if ( child == check || child.IsAncestorOf( check ) )
					return true;
			}
		}
		return false;
	}

	public static void SetLayerRecursively( this Transform self, string layer )
	{
		self.gameObject.layer = LayerMask.NameToLayer( layer );
		// Enumerating a Transform yields only its direct children, and the recursion covers the
		// deeper levels.
		foreach ( Transform child in self )
		{
			child.SetLayerRecursively( layer );
		}
	}

	public static T Random<T>( this T[] self )
	{
		return Util.Random( self );
	}

	public static float Clamp( this float self, float min, float max )
	{
		return Util.Clamp( self, min, max );
	}
}
