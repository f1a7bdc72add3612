using UnityEngine;

/// <summary>
/// A drawing that faces the camera and lies just in front of what the mouse is over.
/// </summary>
public abstract class AdaptiveDrawing : Drawing
{
	/// <summary>
	/// How far back along the ray from a hit a point is put.
	/// </summary>
	protected float _rayOffset;

	public override void Awake()
	{
		base.Awake();
		base.gameObject.AddComponent<Billboard>();
	}

	public override bool GetNewPoint()
	{
		Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		if (!Physics.Raycast(ray, out hitInfo, 10000f, _layerMask))
		{
			return base.GetNewPoint();
		}
		_inputPoint = hitInfo.point - ray.direction * _rayOffset;
		return true;
	}
}
