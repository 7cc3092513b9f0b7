using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class arrowWP : MonoBehaviour
{
	public Vector3 lastPos;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnDrawGizmos()
	{
		// GetComponentInChildren checks this object first, so this is its own Transform and the
		// loop visits its direct children in order.
		Transform componentInChildren = (Transform)gameObject.GetComponentInChildren(typeof(Transform));
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(componentInChildren);
		try
		{
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Transform))
				{
					current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
				}
				Transform point = (Transform)current;
				Gizmos.color = Color.green;
				Gizmos.DrawSphere(point.position, 1f);
				UnityRuntimeServices.Update(enumerator, point);
				Gizmos.color = Color.yellow;
				// lastPos persists between draws, so the first segment of each pass starts at the
				// previous pass's last point.
				Gizmos.DrawLine(point.position, lastPos);
				UnityRuntimeServices.Update(enumerator, point);
				lastPos = point.position;
				UnityRuntimeServices.Update(enumerator, point);
			}
		}
		finally
		{
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}
}
