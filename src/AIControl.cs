/*
 * Drives an AI motorbike by filling the public steer, accel and isBrake fields every physics step
 * and by adjusting its MotorController's currentMaxSpeed. Once the race has started, FixedUpdate
 * copies the waypoint cursors from motoCtrl, turns the current lane's target into boxCol's local
 * space, recovers a stalled or fallen bike, and then runs ai(). ai() either picks a better lane
 * near bends or overtakes a bike ahead on straights, and then works out steering and braking.
 * init() must run before FixedUpdate, because it caches the transform, the rigidbody and the three
 * lane waypoint arrays that every method reads. reset() restores the starting state.
 */
using UnityEngine;

public class AIControl : MonoBehaviour
{

    [HideInInspector]
    public float steer;
    [HideInInspector]
    public float accel;
    [HideInInspector]
    public bool isBrake;
    /// <summary>
    /// Index of the waypoint last passed, copied from motoCtrl each step. Together with
    /// currentTargetCursor it marks the segment used by lane checks and stall recovery.
    /// </summary>
    int previousPoint = 0;
    /// <summary>
    /// One waypoint array per CurrentRoad lane, all assigned from motoCtrl in init and all indexed
    /// by the same cursors.
    /// </summary>
    Vector3[] mWayPoints, lWayPoints, rWayPoints;
    int wayPointsCount;
    /// <summary>
    /// Per-waypoint flag read at the previous, current and two-ahead points. It decides whether
    /// ai() picks a lane or avoids obstacles.
    /// </summary>
    bool[] isBendRoad;
    Transform myTransform;
    Rigidbody myRigidbody;

    /// <summary>
    /// currentTargetCursor + 2, wrapped by wayPointsCount. With 20 points and a cursor of 19, this
    /// gives 21 - 20 = 1.
    /// </summary>
    int next2Point;
    public CurrentRoad currentRoad = CurrentRoad.Mid;
    private CurrentRoad originRoad = CurrentRoad.Mid;		//以全局路径开始的赛道号
    int currentTargetCursor = 1;
    [HideInInspector]
    public MotorController motoCtrl;
    private Vector3 pointLocalPos = Vector3.zero;
    public float aiMaxSpeed = 150;
    private Vector3 originPos = Vector3.zero;
    private Vector3 originAngle = Vector3.zero;
    public Transform boxCol;
    [HideInInspector]
    public bool speedChange = false;
    Vector3 tempWayPoint, tempPos;
    public float stopSpeed = 1;
    public float staticTime = 1;
    float hasStopTime = 0;
    Vector3 oldPos;
    /// <summary>
    /// Stall detection stays off until the bike first goes faster than 5, so a bike standing on the
    /// grid is never moved.
    /// </summary>
    bool startReset = false;
    float stopDeltaMove = 0.001f;
    Vector3 deltaMove = Vector3.zero;
    public float targetAcccel = 1;
    public float bendRoadTargetAccel = 0.5f;
    public float slowDownSteer = 0.8f;
    CurrentRoad tempRoad = CurrentRoad.Mid;
    public float roadInternal = 30;
    /// <summary>
    /// Compared with differences of squared distances, so it is in squared units, not metres.
    /// </summary>
    public float distanceDiff = -5;
    public float steerLerpSpeed = 0.5f;
    float brakeDis = 10;
    public float lowBrakeDis = 10;
    public float mediumBrakeDis = 15;
    public float highBrakeDis = 30;
    public LayerMask roadLayer;
    MeshRenderer[] renders;
    RaycastHit hit;
    Vector3 tempTarget, tempPrevious, tempPosInReset;
    Vector2 motoPos, previousToMoto, targetToPrevious;
    float motoToPreviousDis, previousToCurrentDis, isoToPreviousDis;
    float targetAngle;
    float tempSteerAngle;
    float wantedSteer;
    /// <summary>
    /// True for 10 seconds after init or reset. While it is true, the obstacle ray, lane picking
    /// and brake rays are all skipped.
    /// </summary>
    bool notBrake = true;
    [HideInInspector]
    public float benRoadSpeedRatio = 0.8f;
    public LayerMask brakeLayer;
    public LayerMask motoLayer;
    float rayForwardDis;
    bool isChangeRoad = false;
    Vector3 tempTargetInOA, tempPreviousInOA;

    /// <summary>
    /// These three arrays are indexed by difficulty - 1, so difficulty must be 1 to 3. Their values
    /// are thresholds on the AI's waypoint lead over the player.
    /// </summary>
    float[] startReduceSpeedIndex = new float[] { 0.1f, 1.5f, 2 };
    float[] startRemainSpeedIndex = new float[] { -1, -0.5f, -0.2f };
    float[] startAddSpeedIndex = new float[] { -2, -1, -0.6f };
    [HideInInspector]
    public float speedChangeRatio = 0.2f;
    /// <summary>
    /// Set by changeRoad when no candidate lane is free; calculateSpeedCtrl then drops the pending
    /// lane change.
    /// </summary>
    bool cannotChangeRoad = false;
    bool noForwardMoto = true;
    /// <summary>
    /// Lets changeRoad run only once for each lane change that a forward hit starts.
    /// </summary>
    bool willChangeRoad = true;
    Vector3 direction;
    float distance;

    /// <summary>
    /// Per-step decision order: ray lengths first, then the choice of lane, then steering toward
    /// that lane's target, then speed.
    /// </summary>
    public void ai()
    {

        getRayDis();

        // A bend at any of the three nearby points switches from overtaking to choosing the lane
        // with the closest target.
        if (isBendRoad[next2Point] || isBendRoad[currentTargetCursor] || isBendRoad[previousPoint])
        {
            if (noForwardMoto && !isChangeRoad)
            {
                getCurrentRoad();
            }

        }
        else
        {
            avoidObstacle();
        }

        calculateSteer();
        calculateSpeedCtrl();
    }

    /// <summary>
    /// Once the grace period is over, a forward ray of rayForwardDis that hits a bike starts a lane
    /// change. The bike stays in change mode without casting the forward ray again until its new
    /// lane's segment shows a bike or changeRoad finds no free lane.
    /// </summary>
    void avoidObstacle()
    {
        if (!notBrake)
        {
            if (!isChangeRoad)
            {
                if (Physics.Raycast(myTransform.position + Vector3.up * 0.5f, myTransform.forward, rayForwardDis, motoLayer))
                {
                    isChangeRoad = true;
                    willChangeRoad = true;
                    noForwardMoto = false;
                }
                else
                {
                    noForwardMoto = true;
                }
            }

            if (isChangeRoad)
            {
                if (willChangeRoad)
                {
                    willChangeRoad = false;
                    changeRoad();
                }

                if (!cannotChangeRoad)
                {
                    tempTargetInOA = getCurrentTarget();
                    tempPreviousInOA = getPreviousPoint();
                    // A bike found on the chosen lane's current segment ends change mode, so the
                    // next step casts the forward ray again.
                    if (existMotoIn(tempPreviousInOA + Vector3.up * 0.5f, tempTargetInOA + Vector3.up * 0.5f))
                    {

                        isChangeRoad = false;
                    }
                }
            }


        }
    }

    /// <summary>
    /// setCanBrake is invoked by name to end the window. reset() cancels pending invokes first, so
    /// an older timer cannot cut a new window short.
    /// </summary>
    void brakeLogic()
    {
        notBrake = true;
        Invoke("setCanBrake", 10);
    }

    void calculateSpeedCtrl()
    {
        // Hard overspeed brake. With the default aiMaxSpeed of 150, a speed above 180 brakes.
        if (motoCtrl.speed > aiMaxSpeed + 30)
        {
            isBrake = true;
        }
        else
        {
            isBrake = false;
        }

        // A lane change with no free lane is dropped. Outside the grace period the bike also
        // brakes.
        if (isChangeRoad && cannotChangeRoad)
        {
            isChangeRoad = false;
            if (!notBrake)
            {
                isBrake = true;
            }
        }


        if (!notBrake)
        {
            if (Physics.Raycast(myTransform.position + Vector3.up * 0.5f, myTransform.forward, brakeDis, brakeLayer))
            {
                isBrake = true;
            }

            // Brakes when the steering is sharper than slowDownSteer and the speed is above
            // benRoadSpeedRatio of the top speed, for example above 80 with a top speed of 100 and
            // the default 0.8.
            if (Mathf.Abs(steer) > slowDownSteer && (motoCtrl.speed > motoCtrl.motoMaxSpeed * benRoadSpeedRatio))
            {
                isBrake = true;
            }
        }


        // While braking, accel is not written, so it keeps whatever value it last had.
        if (!isBrake)
        {
            accel = targetAcccel;
        }
        // Every AI bike is capped at 20 while the player rides the wrong way.
        if (GameController.instance.playerMoto.isWrongDirection)
        {
            motoCtrl.currentMaxSpeed = 20;
        }
        else
        {
            // A roll (z angle) between 10 and 90 degrees or between 300 and 350 degrees counts as
            // leaning and caps the speed. Speed rubber-banding runs only when the bike is upright.
            if (myTransform.eulerAngles.z < 90F && myTransform.eulerAngles.z > 10F || myTransform.eulerAngles.z > 300f && myTransform.eulerAngles.z < 350f)
            {

                motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed * benRoadSpeedRatio;

            }
            else if (speedChange)
            {
                changeMaxSpeed();
            }
        }
    }

    /// <summary>
    /// targetAngle is the target's bearing in degrees in boxCol space: 0 is straight ahead and
    /// positive is to the right. Example: speed 60 and maxSteerAngle 30 give a gain of 2, so a
    /// target 15 degrees to the right with steerRatio 1 gives 15 × 2 / 30 = 1, full right.
    /// </summary>
    void calculateSteer()
    {
        targetAngle = Mathf.Atan2(pointLocalPos.x, pointLocalPos.z) * Mathf.Rad2Deg;
        tempSteerAngle = Mathf.Clamp(motoCtrl.speed / motoCtrl.maxSteerAngle, 1, motoCtrl.maxSteerAngle);
        steer = targetAngle * tempSteerAngle / (motoCtrl.maxSteerAngle * motoCtrl.steerRatio);
        steer = Mathf.Clamp(steer, -1f, 1f);

    }

    /// <summary>
    /// A positive diffIndex means the AI is ahead of the player. At difficulty 2: a lead of at
    /// least 1.5 cuts the cap to 0.8 of the top speed, a gap above -1 and up to -0.5 restores the
    /// full speed, and a gap of -1 or less raises it to 1.2. Any gap between -0.5 and 1.5 leaves
    /// the current cap unchanged.
    /// </summary>
    void changeMaxSpeed()
    {
        float diffIndex = getPointIndexToPlayer();
        if (diffIndex >= startReduceSpeedIndex[GameController.instance.difficulty - 1])
        {
            motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed * (1 - speedChangeRatio);
        }
        else if (diffIndex <= startRemainSpeedIndex[GameController.instance.difficulty - 1] && diffIndex > startAddSpeedIndex[GameController.instance.difficulty - 1])
        {
            motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed;
        }
        else if (diffIndex <= startAddSpeedIndex[GameController.instance.difficulty - 1])
        {
            motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed * (1 + speedChangeRatio);
        }
    }

    /// <summary>
    /// From Right or Left only Mid is tried; from Mid, Left is tried before Right. A lane counts as
    /// free when no bike lies on its segment from the previous point to the current one. If no lane
    /// is free, currentRoad stays as it is.
    /// </summary>
    void changeRoad()
    {

        switch (currentRoad)
        {
            case CurrentRoad.Right:
                if (!existMotoIn(mWayPoints[previousPoint] + Vector3.up * 0.5f, mWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
                {
                    cannotChangeRoad = false;
                    currentRoad = CurrentRoad.Mid;
                }
                else
                {
                    cannotChangeRoad = true;
                }
                break;
            case CurrentRoad.Mid:
                if (!existMotoIn(lWayPoints[previousPoint] + Vector3.up * 0.5f, lWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
                {
                    cannotChangeRoad = false;
                    currentRoad = CurrentRoad.Left;
                }
                else
                {
                    if (!existMotoIn(rWayPoints[previousPoint] + Vector3.up * 0.5f, rWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
                    {
                        cannotChangeRoad = false;
                        currentRoad = CurrentRoad.Right;
                    }
                    else
                    {
                        cannotChangeRoad = true;
                    }
                }
                break;
            case CurrentRoad.Left:
                if (!existMotoIn(mWayPoints[previousPoint] + Vector3.up * 0.5f, mWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
                {
                    cannotChangeRoad = false;
                    currentRoad = CurrentRoad.Mid;
                }
                else
                {
                    cannotChangeRoad = true;
                }
                break;
        }

    }

    bool existMotoIn(Vector3 origin, Vector3 dest)
    {


        direction = dest - origin;
        // The ray runs one unit past dest, so a bike standing right at the target point is still
        // found.
        distance = Vector3.Distance(origin, dest) + 1;
        direction.Normalize();

        return Physics.Raycast(origin, direction, distance, motoLayer);

    }

    void FixedUpdate()
    {
        if (GameController.instance.startRace)
        {
            // The cursors are refreshed first so that the target, stall and lane logic all use
            // this step's indices.
            getTargetCursor();
            setTargetPointPosInMotor();
            if (needResetAI())
            {
                resetAIPos();

            }

            // A bike below -1000 in height is treated as having fallen out of the world. It goes
            // back to its spawn pose, 0.1 above the spawn point, with no velocity.
            if (needSetToOriginPos())
            {
                myRigidbody.velocity = Vector3.zero;
                myRigidbody.angularVelocity = Vector3.zero;
                myTransform.eulerAngles = originAngle;
                myRigidbody.position = originPos + Vector3.up * 0.1f;
            }


            ai();

        }
    }

    /// <summary>
    /// Only when the bike is at least 10 from its current target and the grace period is over:
    /// squared distances to the three lanes' targets pick a candidate lane, but only if a flat
    /// sideways ray of roadInternal finds no bike. The switch is made only if the candidate's
    /// segment is free.
    /// </summary>
    public void getCurrentRoad()
    {
        if (!notBrake)
        {

            Vector3 currentPoint = getCurrentTarget();


            float currentDistance = 0;

            switch (currentRoad)
            {
                case CurrentRoad.Right:
                    currentDistance = Vector3.Distance(myTransform.position, rWayPoints[currentTargetCursor]);

                    break;
                case CurrentRoad.Mid:
                    currentDistance = Vector3.Distance(myTransform.position, mWayPoints[currentTargetCursor]);
                    break;
                case CurrentRoad.Left:
                    currentDistance = Vector3.Distance(myTransform.position, lWayPoints[currentTargetCursor]);
                    break;
            }

            if (currentDistance >= 10)
            {
                switch (currentRoad)
                {
                    case CurrentRoad.Right:
                        // Example from Mid with distanceDiff -5: if right is at 100 and mid at 110
                        // (squared), then 100 - 110 = -10 is below -5, so Right becomes the
                        // candidate when the ray to the right is clear.
                        if ((lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude >= distanceDiff)
                        {

                            if ((mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
                            {
                                if (!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer))
                                {
                                    tempRoad = CurrentRoad.Mid;
                                }
                            }
                        }
                        else if (!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer))
                        {

                            tempRoad = CurrentRoad.Left;
                        }
                        break;
                    case CurrentRoad.Mid:
                        if ((rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude >= distanceDiff)
                        {

                            if ((lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
                            {

                                if (!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer))
                                {

                                    tempRoad = CurrentRoad.Left;
                                }
                            }
                        }
                        else if (!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer))
                        {

                            tempRoad = CurrentRoad.Right;
                        }
                        break;
                    case CurrentRoad.Left:
                        if ((rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude >= distanceDiff)
                        {

                            if ((mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
                            {
                                if (!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer))
                                {
                                    tempRoad = CurrentRoad.Mid;
                                }
                            }
                        }
                        else if (!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer))
                        {
                            tempRoad = CurrentRoad.Right;
                        }
                        break;
                }

                // tempRoad is a field that is never cleared, so when no branch above sets it, the
                // candidate from an earlier call is tried again.
                switch (tempRoad)
                {
                    case CurrentRoad.Right:
                        if (!existMotoIn(rWayPoints[previousPoint] + Vector3.up * 0.5f, rWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
                        {
                            currentRoad = tempRoad;
                        }
                        break;
                    case CurrentRoad.Mid:
                        if (!existMotoIn(mWayPoints[previousPoint] + Vector3.up * 0.5f, mWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
                        {
                            currentRoad = tempRoad;
                        }
                        break;
                    case CurrentRoad.Left:
                        if (!existMotoIn(lWayPoints[previousPoint] + Vector3.up * 0.5f, lWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
                        {
                            currentRoad = tempRoad;
                        }
                        break;
                }


            }
        }
    }

    private Vector3 getCurrentTarget()
    {

        // The Mid point is set first and stays as the result for any other CurrentRoad value. The
        // result is also left in the tempWayPoint field.
        tempWayPoint = mWayPoints[currentTargetCursor];

        switch (currentRoad)
        {
            case CurrentRoad.Right:
                tempWayPoint = rWayPoints[currentTargetCursor];
                break;
            case CurrentRoad.Mid:
                tempWayPoint = mWayPoints[currentTargetCursor];
                break;
            case CurrentRoad.Left:
                tempWayPoint = lWayPoints[currentTargetCursor];
                break;
        }

        return tempWayPoint;
    }

    //获取ai与玩家的路点序号之差
    float getPointIndexToPlayer()
    {
        float aiIndex = GameController.instance.getAIPassePoint(motoCtrl.currentLoadID);
        float playerIndex = GameController.instance.getAIPassePoint(GameController.instance.playerLoadID);
        return aiIndex - playerIndex;
    }

    private Vector3 getPreviousPoint()
    {
        tempWayPoint = mWayPoints[previousPoint];

        switch (currentRoad)
        {
            case CurrentRoad.Right:
                tempWayPoint = rWayPoints[previousPoint];
                break;
            case CurrentRoad.Mid:
                tempWayPoint = mWayPoints[previousPoint];
                break;
            case CurrentRoad.Left:
                tempWayPoint = lWayPoints[previousPoint];
                break;
        }

        return tempWayPoint;
    }

    /// <summary>
    /// Speeds below 50 use lowBrakeDis, speeds above 100 use highBrakeDis, and 50 to 100 inclusive
    /// use mediumBrakeDis.
    /// </summary>
    void getRayDis()
    {
        if (motoCtrl.speed < 50)
        {
            brakeDis = lowBrakeDis;
        }
        else if (motoCtrl.speed > 100)
        {
            brakeDis = highBrakeDis;
        }
        else
        {
            brakeDis = mediumBrakeDis;
        }

        // The overtake ray reaches 10 beyond the brake ray, for example 25 against 15, so a lane
        // change is tried before the brake ray hits.
        rayForwardDis = brakeDis + 10;
    }

    void getTargetCursor()
    {
        if (motoCtrl != null)
        {
            currentTargetCursor = motoCtrl.currentTargetCursor;
            previousPoint = motoCtrl.previousTargetCursor;
            next2Point = currentTargetCursor + 2;
            if (next2Point >= wayPointsCount)
            {
                next2Point -= wayPointsCount;
            }
        }
    }

    /// <summary>
    /// motoCtrl must be resolved before getTargetCursor and before the waypoint arrays are read
    /// from it.
    /// </summary>
    public void init()
    {
        myTransform = transform;
        myRigidbody = rigidbody;
        brakeLogic();
        willChangeRoad = true;
        originPos = myTransform.position;
        originAngle = myTransform.eulerAngles;
        steer = 0;
        accel = 0;
        isBrake = false;
        pointLocalPos = Vector3.zero;
        renders = myTransform.GetComponentsInChildren<MeshRenderer>();
        if (motoCtrl == null)
        {
            motoCtrl = transform.GetComponent<MotorController>();
        }
        getTargetCursor();
        mWayPoints = motoCtrl.mWayPoints;
        lWayPoints = motoCtrl.lWayPoints;
        rWayPoints = motoCtrl.rWayPoints;
        wayPointsCount = motoCtrl.wayPointsCount;
        isBendRoad = new bool[wayPointsCount];
        isBendRoad = motoCtrl.isBendRoad;
        // The lane set at init time is remembered so that reset() can return to it.
        originRoad = currentRoad;
    }

    /// <summary>
    /// A bike counts as stalled while it is slower than stopSpeed or moves less than about 0.032
    /// units in a step. After staticTime seconds of continuous stall (1 by default) this returns
    /// true.
    /// </summary>
    bool needResetAI()
    {
        if (!startReset && motoCtrl.speed > 5)
        {
            startReset = true;
        }

        deltaMove = myTransform.position - oldPos;
        oldPos = myTransform.position;
        if ((motoCtrl.speed < stopSpeed || deltaMove.sqrMagnitude < stopDeltaMove) && startReset)
        {
            hasStopTime += Time.deltaTime;
        }
        else
        {
            hasStopTime = 0;
        }

        return hasStopTime >= staticTime;

    }

    bool needSetToOriginPos()
    {
        return myTransform.position.y < -1000;
    }

    /// <summary>
    /// Clears the lane-change state and restarts the 10-second grace period. The cursors return to
    /// 1 and 0 until the next getTargetCursor call.
    /// </summary>
    public void reset()
    {
        CancelInvoke();
        brakeLogic();
        currentRoad = originRoad;
        currentTargetCursor = 1;
        previousPoint = 0;
        steer = 0;
        accel = 0;
        isBrake = false;
        pointLocalPos = Vector3.zero;
        myTransform.position = originPos;
        myTransform.eulerAngles = originAngle;
        startReset = false;
        noForwardMoto = true;
        isChangeRoad = false;
        willChangeRoad = true;
        cannotChangeRoad = false;
    }

    /// <summary>
    /// Places the stalled bike back on its lane by projecting its XZ position onto the segment from
    /// the previous point to the target. Example: previous at (0,0,0), target at (0,0,20) and the
    /// bike at (3,0,8) give a projection of 8, a Lerp fraction of 0.4, and the point (0,0,8).
    /// Vector3.Lerp clamps the fraction, so a bike outside the segment lands on its nearer end.
    /// </summary>
    void resetAIPos()
    {

        tempTarget = getCurrentTarget();
        tempPrevious = getPreviousPoint();
        hasStopTime = 0;

        motoPos = PublicTools.vector3ToVector2ExceptY(myTransform.position);
        previousToMoto = motoPos - PublicTools.vector3ToVector2ExceptY(tempPrevious);
        targetToPrevious = PublicTools.vector3ToVector2ExceptY(tempTarget - tempPrevious);
        motoToPreviousDis = Vector2.Distance(motoPos, PublicTools.vector3ToVector2ExceptY(tempPrevious));
        previousToCurrentDis = Vector2.Distance(PublicTools.vector3ToVector2ExceptY(tempPrevious), PublicTools.vector3ToVector2ExceptY(tempTarget));
        isoToPreviousDis = Mathf.Cos(Vector2.Angle(previousToMoto, targetToPrevious) * Mathf.Deg2Rad) * motoToPreviousDis;
        tempPosInReset = Vector3.Lerp(tempPrevious, tempTarget, isoToPreviousDis / previousToCurrentDis);

        // The renderers are hidden while the bike is moved and turned, and shown again at the end.
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].enabled = false;
        }

        // The transform is moved too, so the rays below start from the new spot.
        myRigidbody.position = myTransform.position = tempPosInReset + Vector3.up;

        // Snaps the bike to 0.1 above the road surface found within 10 below. With no hit, it
        // stays 1 above the projected point.
        if (Physics.Raycast(myTransform.position, -Vector3.up, out hit, 10, roadLayer))
        {
            myTransform.position = hit.point + Vector3.up * 0.1f;
        }

        Vector3 lookPos = tempTarget;
        // If anything on any layer lies within brakeDis toward the target, the bike faces the
        // previous point instead.
        if (Physics.Raycast(myTransform.position + Vector3.up, tempTarget - myTransform.position, brakeDis))
        {
            lookPos = tempPrevious;
        }

        myTransform.LookAt(lookPos);
        myRigidbody.velocity = Vector3.zero;
        myRigidbody.angularVelocity = Vector3.zero;

        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].enabled = true;
        }

    }

    void setCanBrake()
    {
        notBrake = false;
    }

    void setTargetPointPosInMotor()
    {
        tempWayPoint = getCurrentTarget();
        // The target is measured in boxCol's local space, so steering follows that child's
        // orientation and not the root's.
        tempPos = boxCol.InverseTransformPoint(tempWayPoint);
        pointLocalPos = tempPos;
    }
}
