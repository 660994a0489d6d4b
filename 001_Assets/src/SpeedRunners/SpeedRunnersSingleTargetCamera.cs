/*
 * Computes, each rendered frame, a view rectangle that follows one speed-runner character, using
 * fixed-point math on the predicted frame. AdjustToCameraView picks the character and derives a
 * speed-based zoom and a horizontal look-ahead that eases toward its velocity. It moves the
 * previous view centre toward the target with InterpolateCameraToPosition and sizes a rectangle
 * with UpdateFocusPosition. It then shifts that rectangle back inside the stage's camera bounds.
 * Zoom and LookAhead carry state across calls, and the previous CameraView is the starting point
 * for each move, so every result depends on earlier frames.
 */
using Cinemachine;
using Photon.Deterministic;
using Quantum;

public class SpeedRunnersSingleTargetCamera : SpeedRunnersCamera
{
    /// <summary>
    /// Smoothed multiplier on the default viewport size; it persists between calls and starts at
    /// zero.
    /// </summary>
    private FP Zoom;
    /// <summary>
    /// Offset added to the followed character's position; only its X is changed here.
    /// </summary>
    private FPVector2 LookAhead;

    public override bool HandleCameraViewLocally()
    {
        return true;
    }

    public override unsafe void AdjustToCameraView()
    {
        // Each early return leaves CameraView as it was.
        if (!simulationSystem.SimulationActive)
        {
            return;
        }

        Frame frame = simulationSystem.PredictedFrame;
        SpeedRunnersSettingsData stellarData = frame.SimulationConfig.GetSpeedRunnersSettingsData(frame);
        if (!Quantum.CameraManager.TryFind(frame, out Quantum.CameraManager* cameraManager))
        {
            return;
        }
        if (!frame.TryFindAsset<AssetRefCameraManagerData, CameraManagerData>(cameraManager->CameraManagerData, out CameraManagerData cameraManagerData))
        {
            return;
        }

        SimpleAABB currentFocusRect = SimpleAABB.Default;
        // Uses Unity's render delta rather than a simulation tick, so smoothing advances once per
        // rendered frame.
        FP deltaTime = FPMathUtils.ToFP(UnityEngine.Time.deltaTime);
        FPVector2 desiredViewTarget = FPVector2.Zero;

        var cameraTargetFilter = frame.Filter<CameraTarget>();
        FPVector2 cameraRectBottomLeft = FPVector2.MaxValue;
        FPVector2 cameraRectTopRight = FPVector2.MinValue;
        EntityRef playerEntityRef = EntityRef.None;
        // Starts from the current smoothed zoom; it is only replaced once a character is found.
        FP zoom = Zoom;
        while (cameraTargetFilter.NextUnsafe(out EntityRef entity, out CameraTarget* cameraTarget))
        {
            // NPCs are never followed, and characters owned by other players are skipped; targets
            // that are not characters still reach the visibility check.
            if (!EntityUtils.TryGetSpeedRunnersNPC(frame, entity, out SpeedRunnersNPC* _))
            {
                if (EntityUtils.TryGetStellarCharacter(frame, entity, out StellarCharacter* gameCharacter))
                {
                    if (!simulationSystem.IsLocalPlayer(gameCharacter->PlayerRef))
                    {
                        continue;
                    }
                }
                if (cameraTarget->Visible == false)
                {
                    continue;
                }
                cameraRectBottomLeft = FPVector2.Min(cameraRectBottomLeft, cameraTarget->FocusRect.BottomLeft);
                cameraRectTopRight = FPVector2.Max(cameraRectTopRight, cameraTarget->FocusRect.TopRight);

                // The last qualifying speed-runner character in filter order becomes the one
                // followed.
                if (EntityUtils.TryGetSpeedRunnersCharacter(frame, entity, out SpeedRunnersCharacter* _))
                {
                    playerEntityRef = entity;
                }
            }
        }

        // With no character found, playerEntityRef stays None, this check fails and CameraView
        // becomes SimpleAABB.Default.
        if (EntityUtils.TryGetPhysicsBody(frame, playerEntityRef, out PhysicsBody* body) &&
            EntityUtils.TryGetTransform(frame, playerEntityRef, out Transform2D* transform))
        {
            FPVector2 totalVelocity = new FPVector2(body->GetTotalVelocity(frame).X, -body->GetTotalVelocity(frame).Y);

            // Zoom
            FP m = totalVelocity.Magnitude / stellarData.MaxBoostVelocity;
            zoom = FPMath.Clamp(m, stellarData.MinZoom, stellarData.MaxZoom);

            // LookAhead
            FP LookAheadStep = deltaTime * FP._0_25 * FPMath.Abs(totalVelocity.X - LookAhead.X);
            if (totalVelocity.X > LookAhead.X)
            {
                LookAhead.X = FPMath.Min(LookAhead.X + LookAheadStep, totalVelocity.X);
            }
            else if (totalVelocity.X < LookAhead.X)
            {
                LookAhead.X = FPMath.Max(LookAhead.X - LookAheadStep, totalVelocity.X);
            }
            else if (LookAhead.X > 0) // Still, but looking at different than 0, return to default
            {
                LookAhead.X = FPMath.Max(LookAhead.X - LookAheadStep, 0);
            }
            else if (LookAhead.X < 0) // Still, but looking at different than 0, return to default
            {
                LookAhead.X = FPMath.Min(LookAhead.X + LookAheadStep, 0);
            }

            // 400/32 is 12.5, so the look-ahead stays within ±12.5 units.
            LookAhead.X = FPMath.Clamp(LookAhead.X, -400 / (FP)32, 400 / (FP)32);

            desiredViewTarget = transform->Position + LookAhead + new FPVector2(stellarData.SinglePlayerCameraOffset.X, stellarData.SinglePlayerCameraOffset.Y);

            // Zoom calculation
            if (zoom > Zoom)
            {
                Zoom += (zoom - Zoom) * stellarData.ZoomOutSpeed * deltaTime;
            }
            else
            {
                Zoom += (zoom - Zoom) * stellarData.ZoomInSpeed * deltaTime;
            }

            // Capped at 1 so the proportional move never exceeds the full distance to the target.
            FP interpolationStep = FPMath.Min(1, deltaTime * stellarData.SinglePlayerMovementSmoothing);
            FPVector2 calculatedCameraCenter = InterpolateCameraToPosition(frame, desiredViewTarget, CameraView.Center, interpolationStep, deltaTime);
            // The base rectangle matters only for its size, the default viewport scaled by Zoom,
            // because UpdateFocusPosition re-centres it.
            currentFocusRect = UpdateFocusPosition(calculatedCameraCenter, new SimpleAABB(FPVector2.Zero, stellarData.DefaultViewPort.BottomRight * Zoom));

            if (frame.RuntimeConfig.IsEditor)
            {
                frame.Events.DrawDebugAABB(currentFocusRect, ColorRGBA.Red);
            }

            // Region section
            if (currentFocusRect.TopLeft.X < cameraManagerData.StageCameraBounds.TopLeft.X)
            {
                FP bump = FPMath.Abs(cameraManagerData.StageCameraBounds.TopLeft.X - currentFocusRect.TopLeft.X);
                currentFocusRect.TopLeft.X += bump;
                currentFocusRect.BottomRight.X += bump;
            }
            if (currentFocusRect.BottomRight.X > cameraManagerData.StageCameraBounds.BottomRight.X)
            {
                FP bump = FPMath.Abs(cameraManagerData.StageCameraBounds.BottomRight.X - currentFocusRect.BottomRight.X);
                currentFocusRect.TopLeft.X -= bump;
                currentFocusRect.BottomRight.X -= bump;
            }
            if (currentFocusRect.TopLeft.Y > cameraManagerData.StageCameraBounds.TopLeft.Y)
            {
                FP bump = FPMath.Abs(cameraManagerData.StageCameraBounds.TopLeft.Y - currentFocusRect.TopLeft.Y);
                currentFocusRect.TopLeft.Y -= bump;
                currentFocusRect.BottomRight.Y -= bump;
            }
            if (currentFocusRect.BottomRight.Y < cameraManagerData.StageCameraBounds.BottomRight.Y)
            {
                FP bump = FPMath.Abs(cameraManagerData.StageCameraBounds.BottomRight.Y - currentFocusRect.BottomRight.Y);
                currentFocusRect.TopLeft.Y += bump;
                currentFocusRect.BottomRight.Y += bump;
            }
        }

        CameraView = currentFocusRect;
    }

    /// <summary>
    /// Moves by interpolationStep of the remaining offset, limited to 1250/32 = 39.0625 units per
    /// second; an offset of (10,0) with step 0.5 and delta 0.016 is capped from 5 to 0.625. After
    /// capping, the Y movement is doubled.
    /// </summary>
    public static FPVector2 InterpolateCameraToPosition(Frame frame, FPVector2 desiredViewTarget, FPVector2 currentViewTarget, FP interpolationStep, FP delta)
    {
        FPVector2 newPosition = desiredViewTarget - currentViewTarget;
        newPosition *= interpolationStep;

        FP newPosMagnitude = newPosition.Magnitude;
        // Skips normalising a zero offset, so an already-reached target adds nothing.
        if (newPosMagnitude > 0)
        {
            newPosition = newPosition.Normalized;
        }

        newPosition *= FPMath.Min(newPosMagnitude, (FP)1250 / 32 * delta);

        currentViewTarget.X += newPosition.X;
        currentViewTarget.Y += newPosition.Y * FP._2;
        return currentViewTarget;
    }
    /// <summary>
    /// Uses half of TopLeft minus BottomRight as extents around the centre, ignoring BaseRect's
    /// position; if that difference is (-20,10), TopLeft becomes centre + (-10,5) and BottomRight
    /// becomes centre - (-10,5).
    /// </summary>
    public SimpleAABB UpdateFocusPosition(FPVector2 CenterPosition, SimpleAABB BaseRect)
    {
        var finalRect = new SimpleAABB();
        FPVector2 Extents = (BaseRect.TopLeft - BaseRect.BottomRight) * FP._0_50;
        finalRect.TopLeft = CenterPosition + (Extents);
        finalRect.BottomRight = CenterPosition - (Extents);
        return finalRect;
    }
}
