// Placeholder for the DOTween tween library: the scripts import DG.Tweening but call nothing in it.
namespace DG.Tweening {
	public static class DOTween {
	}
}
