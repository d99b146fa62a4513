/*
 * Moves a baseball first along a precomputed list of points and then under the physics engine, and
 * classifies where it ends up as fair, foul, wall hit or home run. Launch stores the points and
 * flight time, and FixedUpdate interpolates along them until the time runs out. The rigidbody is
 * then made non-kinematic and given the last segment's velocity. Each step a ray cast over the
 * distance moved, plus OnCollisionEnter, feeds layer hits into HandleCollisionWithLayer, which
 * advances the shared status value. Catch parents the ball to a hand; Release and InitPosition
 * detach it, and Launch must run before any query that reads the point list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 인게임에서 이동하는 공.
/// 궤도 이동 <-> 일반 물리엔진 이동
/// </summary>
/// 
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(SphereCollider))]
public class Ball : MonoBehaviour
{
    // 상태
    private enum State
    {
        /// <summary>
        /// Idle after Awake or InitPosition, FlyingTrajectory between Launch and the end of the
        /// flight time, FlyingFree once the rigidbody takes over or after Release, Caught while
        /// parented to a hand.
        /// </summary>
        Idle,
        FlyingTrajectory,
        FlyingFree,
        Caught
    }

    // Component
    private Rigidbody cachedRigidbody;
    private TrailRenderer cachedTrailRenderer;
    private Transform cachedTransform;

    // 위치
    private Vector3 currentPosition = Vector3.zero;
    private Vector3 previousPosition = Vector3.zero;

    // 궤도 이동 관련
    private List<Vector3> positions; // 궤도 이동을 위한 포지션들
    /// <summary>
    /// Seconds elapsed along the point list, measured from launchTime in FixedUpdate; it stops
    /// advancing once the state leaves FlyingTrajectory.
    /// </summary>
    private float currentTime = 1; // 궤도 이동의 현재 시간
    private float duration; // 도착까지 걸리는 시간

    private Vector3 rotationAxis = Vector3.up; // 공이 돌아가는 축
    private float rotationSpeed; // 공이 돌아가는 속도

    /// <summary>
    /// Predicted by Launch and by the switch to physics, then overwritten with the real spot on
    /// first ground contact; IsLandingPositionFair and IsLandingPositionVeryCloseToHomePlate read
    /// it.
    /// </summary>
    private float landingSpotX = 0; // 날아가는 공이 지면에 도달하는 x
    private float landingSpotZ = 0; // 날아가는 공이 지면에 도달하는 z

    public Transform Shadow; // 공 그림자

    private State state; // 공의 상태
    private BallStatus status; // 공의 상황
    private Player owner; // 공을 가지고 있는 플레이어

    /// <summary>
    /// Static, so every Ball instance shares them and each Awake reassigns the same values.
    /// </summary>
    private static int LAYER_GROUND;
    private static int LAYER_HOMERUN;
    private static int LAYER_POLE;
    private static int LAYER_FAIR_WALL;
    private static int LAYER_FOUL_OVER;
    private static int LAYER_FOUL_WALL;

    public static float fTime;

    // 궤도 이동이 시작된 시간
    private float launchTime;

    #region MonoBehaviour

    private void Awake()
    {
        cachedRigidbody = rigidbody;
        cachedTransform = transform;

        LAYER_GROUND = LayerMask.NameToLayer("CollisionGround");
        LAYER_HOMERUN = LayerMask.NameToLayer("CollisionHomerun");
        LAYER_POLE = LayerMask.NameToLayer("CollisionPole");
        LAYER_FAIR_WALL = LayerMask.NameToLayer("CollisionInFieldWall");
        LAYER_FOUL_OVER = LayerMask.NameToLayer("CollisionFoul");
        LAYER_FOUL_WALL = LayerMask.NameToLayer("CollisionFoulWall");

        state = State.Idle;

        launchTime = Time.time;

        // Trails start disabled at Low quality or below, and SetTrailRender keeps them off there.
        if (QualityManager.CurrentQuality <= QualityManager.Quality.Low)
        {
            GetComponent<TrailRenderer>().enabled = false;
        }
    }
    public void SetTrailRender(bool flag)
    {
        // Turning the trail off is always allowed, but turning it on is refused at Low quality or
        // below.
        if (flag && QualityManager.CurrentQuality <= QualityManager.Quality.Low)
            return;
        GetComponent<TrailRenderer>().enabled = flag;
    }

    /// <summary>
    /// time 만큼 움직였을때 중력에 의해 이동 하는 위치
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private static float CalculateGravityYOffset(float time)
    {
        // Gravity's y is negative, so the offset drops the ball; with y = -9.81 and time 1 it is
        // -4.905.
        return 0.5f * Physics.gravity.y * time * time;
    }

    /// <summary>
    /// 공 잡기
    /// </summary>
    /// <param name="parent"></param>
    public void Catch(Transform parent, Player playerWhoCaughtBall)
    {
        // Kinematic first so the physics engine does not move the ball away from the hand it is
        // parented to.
        EnableBallPhysics(false);
        cachedTransform.parent = parent;
        cachedTransform.localPosition = Vector3.zero;
        cachedTransform.localScale = Vector3.one;
        state = State.Caught;
        owner = playerWhoCaughtBall;

        // The ground shadow is hidden while the ball is held and shown again by InitPosition and
        // Launch.
        Shadow.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// 공이 땅에 닿을 것으로 예상되는 위치를 계산한다.
    /// 그라운드를 지나쳤으면 물리 공식으로 계산
    /// </summary>
    /// <param name="groundLevel"></param>
    /// <returns></returns>
    public Vector3 CurrentLandingPoint(float groundLevel)
    {
        // Needs at least two points in the list, so Launch must have run.
        Vector3 lastPoint = positions[positions.Count - 1];
        // The last point is still above ground, so the ball is extrapolated from the final
        // segment's velocity, which is the segment delta scaled by Count / duration; with 11
        // points over 2 seconds the delta is multiplied by 5.5.
        if (lastPoint.y > groundLevel)
        {
            // ball's already passed the ground, need to calculate
            Vector3 velocity = (positions[positions.Count - 1] - positions[positions.Count - 2]) * positions.Count / duration;
            return TrajectoryManager.CalculateLandingPoint(positions[positions.Count - 1], velocity, groundLevel);
        }

        // Scans backward so the last downward crossing of groundLevel is found, not an earlier
        // one.
        for (int i = positions.Count - 1; i > 0; i--)
        {
            if (positions[i].y <= groundLevel && positions[i - 1].y >= groundLevel)
            { // this is the final segment of motion before the ball is on the ground
                // Example: p[i].y = -1 and p[i-1].y = 3 with groundLevel 0 gives t = 0.25, a
                // quarter of the way from p[i] toward p[i-1].
                float t = Mathf.InverseLerp(positions[i].y, positions[i - 1].y, groundLevel);
                return Vector3.Lerp(positions[i], positions[i - 1], t); // just interpolate between these two points based on their heights
            }
        }

        // if somehow we didn't find a point just calculate based on the current movement
        Vector3 vel = (positions[positions.Count - 1] - positions[positions.Count - 2]) * positions.Count / duration;
        return TrajectoryManager.CalculateLandingPoint(positions[positions.Count - 1], vel, groundLevel);
    }

    /// <summary>
    /// 현재 공의 위치를 반환
    /// </summary>
    /// <returns></returns>
    public Vector3 CurrentPosition()
    {
        return currentPosition;
    }

    /// <summary>
    /// 현재 지난 시간을 반환 궤도 이동 시간 (잡기 실패회에서 사용)
    /// </summary>
    /// <returns></returns>
    public float CurrentTime()
    {
        return currentTime;
    }

    /// <summary>
    /// 현재 공의 속도 반환
    /// </summary>
    /// <returns></returns>
    public Vector3 CurrentVelocity()
    {
        // During trajectory flight the velocity is the current segment's delta scaled by Count /
        // duration, as in FixedUpdate; Idle and Caught report zero.
        if (state == State.FlyingFree)
        {
            return cachedRigidbody.velocity;
        }
        else if (state == State.FlyingTrajectory)
        {
            float t = (currentTime / duration) * (positions.Count - 1);
            int index = Mathf.FloorToInt(t);

            return (positions[index + 1] - positions[index]) * positions.Count / duration;
        }
        else
            return Vector3.zero;
    }

    /// <summary>
    /// 공의 물리 엔진 활성
    /// </summary>
    /// <param name="enable"></param>
    private void EnableBallPhysics(bool enable)
    {
        if (cachedRigidbody != null)
        {            
            // Kinematic while following the point list or held, so transform writes are not fought
            // by gravity or collisions.
            cachedRigidbody.isKinematic = !enable;
        }
    }

    private void FixedUpdate()
    {
        Vector3 trajectoryVelocity = Vector3.zero;
        previousPosition = currentPosition;

        if (state == State.FlyingTrajectory)
        {
            // Maps elapsed time onto the point list; with 11 points, duration 2 and currentTime
            // 0.5, t = 2.5, so the ball sits halfway between points 2 and 3.
            float t = (currentTime / duration) * (positions.Count - 1);
            int index = Mathf.FloorToInt(t);
            float s = t - index;

            currentPosition = Vector3.Lerp(positions[index], positions[index + 1], s);
            trajectoryVelocity = (positions[index + 1] - positions[index]) * positions.Count / duration;
            // The position uses the time from the previous step, and currentTime is advanced only
            // afterwards.
            cachedTransform.position = currentPosition;

            // fixedTime minus launchTime gives elapsed flight time; Launch sets launchTime back by
            // the start offset so the offset is kept.
            currentTime = Time.fixedTime - launchTime;
            // At the end of the list the ball hands over to the physics engine with the last
            // segment's velocity, so its motion continues without a jump.
            if (currentTime >= duration)
            {
                // 궤도 이동이 끝나면 물리엔진 이동으로 전환
                EnableBallPhysics(true);
                cachedRigidbody.velocity = trajectoryVelocity;
                cachedRigidbody.angularVelocity = Vector3.zero;
                state = State.FlyingFree;

                // Re-predicts the landing spot from the handover position and velocity, replacing
                // the estimate Launch made.
                Vector3 landingSpot = TrajectoryManager.CalculateLandingPoint(currentPosition, trajectoryVelocity);
                landingSpotX = landingSpot.x;
                landingSpotZ = landingSpot.z;
            }
        }
        else
        {
            currentPosition = cachedTransform.position;
        }

        Vector3 prevPosition = previousPosition;
        Vector3 currentPos = currentPosition;

        // Once the ball has gone over a wall for a home run or a foul, the ray checks stop, so its
        // classification is no longer changed here.
        if ((status != BallStatus.HomeRun) && (status != BallStatus.HomeRunDouble) && (status != BallStatus.OverWallFoul))
        {
            // The ray spans exactly the path moved since the last step, which catches walls and
            // boundaries crossed between steps while the ball is moved by its transform.
            Vector3 velocity = currentPos - prevPosition;
            if (velocity.sqrMagnitude > 0)
            {
                RaycastHit hit;
                Ray ray = new Ray(prevPosition, currentPos - prevPosition);
                // Ground is in the mask, but a ground hit found here triggers no handler call;
                // ground contact is handled through OnCollisionEnter.
                int layerMask = (1 << LAYER_GROUND) | (1 << LAYER_HOMERUN) | (1 << LAYER_POLE) | (1 << LAYER_FAIR_WALL) | (1 << LAYER_FOUL_OVER) | (1 << LAYER_FOUL_WALL);
                if (Physics.Raycast(ray, out hit, (currentPos - prevPosition).magnitude, layerMask))
                {

                    int collision_layer = hit.transform.gameObject.layer;
                    if (collision_layer == LAYER_FAIR_WALL)
                    {
                        // When the simulation has decided on a double, the ball is bounced back by
                        // mirroring its horizontal velocity, and the result is transformed by
                        // FieldingManager.angleDouble.
                        if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.Double)
                        {
                            transform.rigidbody.velocity = new Vector3(-transform.rigidbody.velocity.x, transform.rigidbody.velocity.y, -transform.rigidbody.velocity.z);
                            transform.rigidbody.velocity = FieldingManager.angleDouble * transform.rigidbody.velocity;
                            HandleCollisionWithLayer(collision_layer);
                        }
                        else if (MonoInstance<BaseballSim>.instance.hitResult == BaseballSim.EHitResult.None)
                        {
                            // Only when a HitChallenge exists and has not flagged a home run; the
                            // ball is mirrored back toward the field at half speed.
                            if (MonoInstance<HitChallenge>.instance != null && !MonoInstance<HitChallenge>.instance.isHomeRun)
                            {
                                Vector3 dir = new Vector3(-transform.rigidbody.velocity.x, transform.rigidbody.velocity.y, -transform.rigidbody.velocity.z);
                                transform.rigidbody.velocity = dir / 2;
                                HandleCollisionWithLayer(collision_layer);
                            }
                        }
                    }
                    //타자부터 공이 홈런으로 본다.
                    if (collision_layer == LAYER_HOMERUN || collision_layer == LAYER_POLE || collision_layer == LAYER_FOUL_OVER)
                    {
                        HandleCollisionWithLayer(collision_layer);
                    }
                        
                }
            }
        }
    }

    /// <summary>
    /// 공이 최대 높이
    /// </summary>
    /// <returns></returns>
    public float GetMaxElevation()
    {
        // Starts at 0, so a list lying wholly below zero reports 0.
        float max = 0;
        for (int i = 0; i < positions.Count; i++)
        {
            if (max < positions[i].y)
            {
                max = positions[i].y;
            }
        }
        return max;
    }

    /// <summary>
    /// 공이 time 시간을 움직이고 난 후 위치
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public Vector3 GetPosAfterTime(float time)
    {
        Vector3 pos = currentPosition;

        // Along the point list the query uses the same time-to-index mapping as FixedUpdate, and
        // the index is clamped to the list's ends.
        if (state == State.FlyingTrajectory)
        {
            if (currentTime + time < duration)
            {
                float t = ((currentTime + time) / duration) * (positions.Count - 1);
                int index = Mathf.FloorToInt(t);

                if (index >= positions.Count - 1)
                {
                    return positions[positions.Count - 1];
                }
                else if (index < 0)
                {
                    return positions[0];
                }

                float s = t - index;

                return Vector3.Lerp(positions[index], positions[index + 1], s);
            }
            else
            {
                // 궤도 타입으로 날아가는 중에 러닝타임이 지나버렸을 경우
                time = (currentTime + time) - duration;
                
                Vector3 vel = (positions[positions.Count - 1] - positions[positions.Count - 2]) * positions.Count / duration;
                pos = positions[positions.Count - 1] + vel * time;
                pos.y += CalculateGravityYOffset(time);

                return pos;
            }
        }
        else
        {
            // Linear motion plus gravity, clamped at y = 0; Idle and Caught have zero velocity, so
            // the result is the current spot dropped by gravity.
            pos = CurrentPosition() + CurrentVelocity() * time;
            pos.y += CalculateGravityYOffset(time);
            if (pos.y < 0)
                pos.y = 0;

            return pos;
        }
    }

    /// <summary>
    /// time 이 지난 공 위치 궤도 타입( 잡기 실패회에 사용 )
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private Vector3 GetPositionForTime(float time)
    {
        // Used by Launch to place the ball at its start offset; times at or past duration return
        // the last point.
        if (time < (duration))
        {
            float t = (time / duration) * (positions.Count - 1);
            int index = Mathf.FloorToInt(t);
            float s = t - index;

            return Vector3.Lerp(positions[index], positions[index + 1], s);
        }
        else
        {
            return positions[positions.Count - 1];
        }
    }

    /// <summary>
    /// 도착시간 계산
    /// </summary>
    /// <returns></returns>
    public float GetRemainingTimeToLanding()
    {
        // Goes to zero or below once flight hands over to physics, because currentTime stops
        // advancing there.
        return duration - currentTime;
    }

    /// <summary>
    /// 충돌  체크
    /// </summary>
    /// <param name="hitLayer"></param>
    private void HandleCollisionWithLayer(int hitLayer)
    {
        // Status machine for each hit. Example: InAir hits the ground and becomes LandedFair or
        // LandedFoul; a later home-run layer hit then gives HomeRunDouble, while the same hit
        // straight from InAir gives HomeRun.
        if (IsProperCollisionLayer(hitLayer))
        {
            // Only the first ground contact counts, because the status leaves InAir right after
            // it.
            if (hitLayer == LAYER_GROUND && status == BallStatus.InAir)
            {
                MonoInstance<AudioManager>.instance.PlaySound(SoundIds.BallLand);
                OnFirstGroundContact();
            }
            if (hitLayer == LAYER_HOMERUN || hitLayer == LAYER_POLE)
            {
                switch (status)
                {
                    case BallStatus.InAir: case BallStatus.HomeRun:
                        status = BallStatus.HomeRun;
                        break;
                    case BallStatus.LandedFair: case BallStatus.WallFair: case BallStatus.HomeRunDouble: case BallStatus.LandedFoul:
                        status = BallStatus.HomeRunDouble;
                        break;
                    case BallStatus.WallFoul: case BallStatus.OverWallFoul:
                        status = BallStatus.OverWallFoul;
                        break;
                }
            }

            if (hitLayer == LAYER_FAIR_WALL)
            {
                switch (status)
                {
                    // A wall hit quarters the speed only on the first wall contact; repeated
                    // contacts find status WallFair or WallFoul and fall through, so the speed is
                    // not cut again.
                    case BallStatus.InAir:
                        case BallStatus.LandedFair:
                        status = BallStatus.WallFair;
                        cachedRigidbody.velocity = cachedRigidbody.velocity / 4;
                        break;
                    case BallStatus.LandedFoul:
                        status = BallStatus.WallFoul;
                        cachedRigidbody.velocity = cachedRigidbody.velocity / 4;
                        break;
                }
            }

            if (hitLayer == LAYER_FOUL_OVER)
            {
                switch (status)
                {
                    case BallStatus.InAir: case BallStatus.LandedFoul: case BallStatus.WallFoul:
                        status = BallStatus.OverWallFoul;
                        break;
                    case BallStatus.LandedFair: case BallStatus.WallFair:
                        // Crossing the foul-over boundary after a fair bounce or fair wall hit
                        // still counts as HomeRunDouble.
                        status = BallStatus.HomeRunDouble;
                        break;
                }
            }

            if (hitLayer == LAYER_FOUL_WALL)
            {
                switch (status)
                {
                    case BallStatus.InAir: case BallStatus.LandedFoul:
                        status = BallStatus.WallFoul;
                        cachedRigidbody.velocity = cachedRigidbody.velocity / 4;
                        break;
                    case BallStatus.LandedFair:
                        status = BallStatus.WallFair;
                        cachedRigidbody.velocity = cachedRigidbody.velocity / 4;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 공이 잡혔는지 체크
    /// </summary>
    /// <returns></returns>
    public bool HasBeenCaught()
    {
        return state == State.Caught;
    }

   
    /// <summary>
    /// 착륙 여부 체크
    /// </summary>
    /// <returns></returns>
    public bool HasLanded()
    {
        // True after any contact that changed the status, including wall and home-run layers, not
        // only the ground.
        return status != BallStatus.InAir;
    }

    /// <summary>
    /// 공 위치 초기화
    /// </summary>
    /// <param name="pos"></param>
    public void InitPosition(Vector3 pos)
    {
        EnableBallPhysics(false);
        cachedTransform.parent = null;
        cachedTransform.position = pos;
        cachedTransform.localScale = Vector3.one;
        currentPosition = pos;
        previousPosition = pos;

        state = State.Idle;
        // Resets the classification, so HasLanded becomes false and IsLandingPositionFair falls
        // back to the landing spot.
        status = BallStatus.InAir;
        owner = null;
        rotationAxis = Vector3.up;
        rotationSpeed = 0;

        Shadow.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// 착륙 위치가 페어이면 true
    /// </summary>
    /// <returns></returns>
    public bool IsLandingPositionFair()
    {
        switch (status)
        {
            case BallStatus.LandedFair:
            case BallStatus.WallFair:
            case BallStatus.HomeRunDouble:
            case BallStatus.HomeRun:
                return true;
            case BallStatus.LandedFoul:
            case BallStatus.WallFoul:
            case BallStatus.OverWallFoul:
                return false;
            default:
                // Still in the air, so the decision uses the landing spot: fair only when both x
                // and z are positive.
                return landingSpotX > 0 && landingSpotZ > 0;
        }
    }

    /// <summary>
    /// 공의 착륙 위치가 홈 플레이트 근처인지 체크
    /// </summary>
    /// <returns></returns>
    public bool IsLandingPositionVeryCloseToHomePlate()
    {
        // A 6-by-6 square around the origin, or a 6-wide strip running out to x 11 or to z 11; for
        // example x 8, z 1 is on the first-base strip.
        bool diamond = landingSpotX < 3 && landingSpotX > -3 && landingSpotZ < 3 && landingSpotZ > -3;
        bool firstBaseLine = landingSpotX < 11 && landingSpotZ < 3 && landingSpotZ > -3;
        bool thirdBaseLine = landingSpotZ < 11 && landingSpotX < 3 && landingSpotX > -3;

        return diamond || firstBaseLine || thirdBaseLine;
    }

    /// <summary>
    /// 허용된 레이어인지 체크
    /// </summary>
    /// <param name="layer"></param>
    /// <returns></returns>
    public static bool IsProperCollisionLayer(int layer)
    {
        // Same six layers as the ray cast mask; anything else reaching the status machine is
        // ignored.
        if (layer != LAYER_GROUND && layer != LAYER_HOMERUN && layer != LAYER_POLE && layer != LAYER_FAIR_WALL && layer != LAYER_FOUL_OVER && layer != LAYER_FOUL_WALL)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private void LateUpdate()
    {
        UpdateShadow();

        // Re-pins the ball to the hand's origin every frame, after Update has run, while held.
        if (state == State.Caught)
        {
            cachedTransform.localPosition = Vector3.zero;
            cachedTransform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 궤도 이동으로 전환
    /// </summary>
    /// <param name="trajectory"></param>
    /// <param name="flightDuration"></param>
    /// <param name="initialTimeOffset"></param>
    public void Launch(List<Vector3> trajectory, float flightDuration, float initialTimeOffset = 0)
    {
        positions = trajectory;
        duration = flightDuration;
        currentTime = initialTimeOffset;
        // Backdating launchTime by the offset makes the first FixedUpdate continue from
        // initialTimeOffset instead of zero.
        launchTime = Time.time - initialTimeOffset;
        currentPosition = GetPositionForTime(initialTimeOffset);
        // The first ray cast then spans from the start of the list to the offset position, so
        // boundaries crossed in the skipped part are still caught.
        previousPosition = trajectory[0];

        EnableBallPhysics(false);
        cachedTransform.parent = null;
        cachedTransform.position = currentPosition;
        cachedTransform.rotation = Quaternion.identity;
        cachedTransform.localScale = Vector3.one;
        state = State.FlyingTrajectory;
        status = BallStatus.InAir;
        owner = null;
        // Predicts the landing spot at ground level 0 so fair and near-home-plate checks work
        // before any contact.
        Vector3 landingSpot = CurrentLandingPoint(0);
        landingSpotX = landingSpot.x;
        landingSpotZ = landingSpot.z;

        Shadow.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// 충돌 이벤트
    /// </summary>
    /// <param name="collision"></param>
    public void OnCollisionEnter(Collision collision)
    {
        for (int i = 0; i < collision.contacts.Length; i++)
        {
            ContactPoint contact = collision.contacts[i];
            // A collision with several contact points calls the handler once per point; the state
            // machine makes the repeats mostly have no effect.
            HandleCollisionWithLayer(contact.otherCollider.gameObject.layer);
        }
    }

    /// <summary>
    /// 디버그 그리기
    /// </summary>
    public void OnDrawGizmos()
    {
        if (Application.isPlaying)
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(new Vector3(landingSpotX, 0, landingSpotZ), 1);
            if (positions != null && positions.Count > 1)
            {
                for (int i = 0; i < positions.Count - 1; i++)
                {
                    Gizmos.DrawSphere(positions[i], 0.2f);
                    Gizmos.DrawLine(positions[i], positions[i + 1]);
                }

                Gizmos.DrawSphere(positions[positions.Count - 1], 0.2f);
            }
        }
    }

    // 공이 처음 땅에 착륙하기 직전 가장 마지막 위치 저장
    private void OnFirstGroundContact()
    {
        landingSpotX = cachedTransform.position.x;
        landingSpotZ = cachedTransform.position.z;
        // Called only while the status is still InAir, so the fair check uses the spot just
        // recorded.
        if (IsLandingPositionFair())
            status = BallStatus.LandedFair;
        else
            status = BallStatus.LandedFoul;
    }

    /// <summary>
    /// 공을 놓음
    /// </summary>
    public void Release()
    {
        if (state == State.Caught)
        {
            cachedTransform.parent = null;
            cachedTransform.localScale = Vector3.one;
            // Detaching keeps the ball's world position, and the rigidbody takes over from there
            // with its existing velocity.
            EnableBallPhysics(true);
            state = State.FlyingFree;
            owner = null;
        }
    }

    /// <summary>
    /// 공의 그림자 업데이트
    /// </summary>
    private void UpdateShadow()
    {
        if (Shadow != null)
        {
            Vector3 pos = cachedTransform.position;
            // The shadow follows the ball's x and z at a fixed height, whatever the ball's
            // altitude.
            pos.y = 0.05f;
            Shadow.position = pos;
        }
    }

    /// <summary>
    /// 홈런 체크
    /// </summary>
    /// <returns></returns>
    public bool IsHomeRunOver()
    {
        return status == BallStatus.HomeRun;
    }

    #endregion

    public float Duration { get { return duration; } }
    public Player Owner { get { return owner; } }
    public BallStatus Status { get { return status; } }
    /// <summary>
    /// Returns the list instance passed to Launch, not a copy.
    /// </summary>
    public List<Vector3> Trajectory { get { return positions; } }
}
