/*
 * Makes the eased camera follow a world object. A non-null TrackingTarget starts tracking, turning
 * and moving together, and a null target stops all three. On each FixedUpdate and Update, while
 * tracking, the move target is set to the object's position plus PositionOffset and the look
 * target to its position. The eased movement in GameCameraView then carries the camera toward
 * those targets.
 */
namespace Draterex
{
    using UnityEngine;
    public class TrackingCameraView : TrackingCameraViewBase
    {

        private WorldObjectViewModel _followTarget;
        private Vector3 _followOffset;

        private bool _tracking;

        public override void TrackingTargetChanged(WorldObjectViewModel arg1)
        {
            _followTarget = arg1;
            // A null target stops all motion at once, so the increments never read the missing
            // target's position.
            if (arg1 == null)
            {
                _moving = false;
                _turning = false;
                _tracking = false;
            }
            else
            {
                _tracking = true;
                _turning = true;
                _moving = true;
            }
        }

        public override void FixedUpdate()
        {
            if (_tracking)
            {
                // The targets are refreshed before the base step runs, so each step aims at the
                // object's current position.
                TrackingIncrement();
            }
            base.FixedUpdate();
        }

        public override void Update()
        {
            if(_tracking)
            {
                TrackingIncrement();
            }
            base.Update();
        }

        public override void PositionOffsetChanged(Vector3 arg1)
        {
            _followOffset = arg1;
        }

        private void TrackingIncrement()
        {
            _moveTarget = TrackingStaticPosition();
            _lookTarget = TrackingStaticRotation();
        }

        private Vector3 TrackingStaticPosition()
        {
            // The camera moves to the target's position plus the offset.
            return _followTarget.Position + _followOffset;
        }

        private Vector3 TrackingStaticRotation()
        {
            // Only the look target is returned here; GameCameraView adds the look-at offset when
            // it turns.
            return _followTarget.Position;
        }
    }
}
