/*
 * Moves and turns the camera toward targets given by commands, easing over time instead of
 * jumping. LookAt and MoveCamera only set a target and start the matching motion. The increments,
 * run from both FixedUpdate and LateUpdate, step toward the target by the time elapsed since the
 * previous step. Speed and look-offset changes from the view model are copied into fields that the
 * increments read on each step.
 */
namespace Draterex
{
    using UnityEngine;
    using UnityEngine.UI;

    public class GameCameraView : GameCameraViewBase
    {
        /// <summary>
        /// These hold the time of the last step and measure how far each increment may advance.
        /// </summary>
        protected float _previousTurnUpdateTime;
        protected float _previousMoveUpdateTime;

        protected float _turnSpeed;
        protected float _moveSpeed;
        protected Vector3 _lookOffset;

        protected bool _moving;
        protected bool _turning;

        protected Vector3 _moveTarget;
        protected Vector3 _lookTarget;


        public override void LookAtExecuted(LookAtCommand command)
        {
            // The first turn steps from now, not from the level load.
            if (!_turning)
                _previousTurnUpdateTime = Time.timeSinceLevelLoad;
            _turning = true;
            _lookTarget = command.Argument;
        }

        public override void MoveCameraExecuted(MoveCameraCommand command)
        {
            // The start time resets only when no move is under way, so retargeting mid-move keeps
            // the timing running.
            if (!_moving)
                _previousMoveUpdateTime = Time.timeSinceLevelLoad;
            _moving = true;
            _moveTarget = command.Argument;
        }

        public override void LookAtOffsetChanged(Vector3 arg1)
        {
            _lookOffset = arg1;
        }

        public override void MaxMoveSpeedChanged(float arg1)
        {
            _moveSpeed = arg1;
        }

        public override void MaxTurnSpeedChanged(float arg1)
        {
            _turnSpeed = arg1;
        }

        /// <summary>
        /// Both update loops step the camera. Because each step uses the real elapsed time, running
        /// both does not speed up the motion.
        /// </summary>
        public virtual void FixedUpdate()
        {
            if (_turning)
            {
                TurnIncrement();
            }
            if (_moving)
            {
                MoveIncrement();
            }
        }

        public virtual void LateUpdate()
        {
            if (_turning)
            {
                TurnIncrement();
            }
            if (_moving)
            {
                MoveIncrement();
            }
        }

        protected void TurnIncrement()
        {
            var timeStep = Time.timeSinceLevelLoad - _previousTurnUpdateTime;
            // A second call at the same timestamp returns here without moving.
            if (timeStep == 0.0f)
            {
                return;
            }
            // The turn is capped at _turnSpeed degrees per second; for example, 90 with a 0.02 s
            // step allows at most 1.8 degrees.
            base.transform.rotation = Quaternion.RotateTowards(base.transform.rotation, Quaternion.LookRotation((_lookTarget + _lookOffset) - base.transform.position), _turnSpeed * timeStep);
            _previousTurnUpdateTime = Time.timeSinceLevelLoad;
        }

        protected void MoveIncrement()
        {
            var timeStep = Time.timeSinceLevelLoad - _previousMoveUpdateTime;
            if (timeStep == 0.0f)
            {
                return;
            }
            // SmoothDamp aims to arrive in about one second, never faster than _moveSpeed.
            // _cameraVelocity carries the current speed from one step to the next.
            base.transform.position = Vector3.SmoothDamp(base.transform.position, _moveTarget, ref _cameraVelocity, 1.0f, _moveSpeed, timeStep);
            _previousMoveUpdateTime = Time.timeSinceLevelLoad;
        }

        private Vector3 _cameraVelocity;
    }
}
