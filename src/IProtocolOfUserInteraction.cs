using UnityEngine;

/// <summary>
/// What UserInteractionHandler hands a registered delegate; true means the touch was taken.
/// </summary>
public interface IProtocolOfUserInteraction {
	bool delegatePaned(Vector2 pos, Vector2 tran, Vector2 velocity, TouchPhase phase, RaycastHit[] o);
	bool delegateTappedUpWithHits(RaycastHit[] o);
	bool delegateTappedDownWithHits(RaycastHit[] o);
}
