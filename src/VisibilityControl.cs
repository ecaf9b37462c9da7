/*
 * Ties a VectorLine to its object's visibility through VectorManager. VisibilityControl registers
 * the line in Setup, optionally building a bounds mesh, and turns the line on and redraws it when
 * a renderer becomes visible. It turns the line off when the renderer becomes invisible.
 * VisibilityControlAlways registers and draws once in Setup. Both remove the registration and
 * destroy the line on destroy.
 */
using UnityEngine;

[AddComponentMenu ("Vectrosity/VisibilityControl")]
public class VisibilityControl : MonoBehaviour {
	
	private RefInt m_objectNumber;
	public RefInt objectNumber { get { return m_objectNumber; } }
	
	VectorLine vectorLine;
	
	bool destroyed = false;
	
	public void Setup (VectorLine line, bool makeBounds) {
		if (makeBounds) {
			VectorManager.SetupBoundsMesh(gameObject, line);
		}
		VectorManager.VisibilitySetup(transform, line, out m_objectNumber);
		vectorLine = line;
	}
	
	void OnBecameVisible () {
		vectorLine.active = true;
		// The redraw uses the object number handed out by VisibilitySetup, so Setup must run
		// before the object can become visible.
		VectorManager.DrawArrayLine2(m_objectNumber.i);
	}
	
	void OnBecameInvisible () {
		vectorLine.active = false;
	}
	
	void OnDestroy () {
		// The destroyed flag keeps the teardown from running more than once.
		if (destroyed) return;
		destroyed = true;
		VectorManager.VisibilityRemove(m_objectNumber.i);
		Vector.DestroyLine(ref vectorLine);
	}
}

[AddComponentMenu ("Vectrosity/VisibilityControlAlways")]
public class VisibilityControlAlways : MonoBehaviour {
	
	private RefInt m_objectNumber;
	public RefInt objectNumber { get { return m_objectNumber; } }
	
	VectorLine vectorLine;
	
	bool destroyed = false;
	
	public void Setup (VectorLine line) {
		VectorManager.VisibilitySetup(transform, line, out m_objectNumber);
		// Drawing once at setup is the only draw here, since this variant has no visibility
		// callbacks.
		VectorManager.DrawArrayLine2(m_objectNumber.i);
		vectorLine = line;
	}
	
	void OnDestroy () {
		if (destroyed) return;
		destroyed = true;
		VectorManager.VisibilityRemove(m_objectNumber.i);
		Vector.DestroyLine(ref vectorLine);
	}
}
