/// <summary>
/// Draws a simulated match on a map view using one shared event pin, one pin per participant, a
/// building-destroyed particle effect and a set of building objects per team. Intialization caches
/// the child Transforms of the pin and building parents, and the other methods index those arrays,
/// so it has to run first. Positions go through TransportingX and TransportingY, which return their
/// input unchanged, and land on the local X/Z plane at height 0. DestroyBuildGraphic turns team,
/// building type, lane and turret kind into an array index and hides that building.
/// </summary>
public class SimulaterMgr : AdvanceManager   
{
    public UIEventAnchor eventPin;

    public UnityEngine.Transform playerPinParent;

    public UnityEngine.ParticleSystem buildDestroyEffect;
    
    public UnityEngine.Transform redSideBuildParent;
    public UnityEngine.Transform blueSideBuildParent;

    private UnityEngine.Transform[] playerPin;
    private UnityEngine.Transform[] redTeamBuildings;
    private UnityEngine.Transform[] blueTeamBuildings;
           
    private float mapMagnificationX;
    private float mapMagnificationY;
    private float width;
    private float height;

    public const int BUILD_HQ = 1;
    public const int BUILD_HQLEFT = 2;
    public const int BUILD_HQRIGHT = 3;

    public const int BUILD_TOPBAR = 4;
    public const int BUILD_MIDBAR = 5;
    public const int BUILD_BTMBAR = 6;

    public const int BUILD_TOPBART = 7;
    public const int BUILD_MIDBART = 8;
    public const int BUILD_BTMBART = 9;

    public const int BUILD_TOPLT = 10;
    public const int BUILD_MIDLT = 11;
    public const int BUILD_BTMLT= 12;

    public const int BUILD_TOPT = 13;
    public const int BUILD_MIDT = 14;
    public const int BUILD_BTMT = 15;

    /***********
    *   Functions
    ***********/

    public override void Intialization()
    {
        mapMagnificationX = 14820f;
        mapMagnificationY = 14881f;

        width = 8f;
        height = 8f;
        
        // GetComponentsInChildren includes the parent's own Transform at index 0, and this
        // overload skips inactive children. So playerPin[0] is the parent, and participant id 1 is
        // the first child active at this moment.
        playerPin = playerPinParent.GetComponentsInChildren<UnityEngine.Transform>();
        
        // The building arrays have the same layout, with index 0 as the side's parent. The BUILD_
        // constants 1 to 15 match the indices DestroyBuildGraphic computes.
        redTeamBuildings = redSideBuildParent.GetComponentsInChildren<UnityEngine.Transform>();
        blueTeamBuildings = blueSideBuildParent.GetComponentsInChildren<UnityEngine.Transform>();
    }

    public float TransportingX(float val)
    {
        return val;
    }

    public float TransportingY(float val)
    {
        return val;
    }

    public override void Begin()
    {
    }

    public override void OpenPanel(bool isOpenAnim)
    {
    }

    public override void ClosePanel(bool isCloseAnim)
    {
    }

    public void ActivePin(bool isActive)
    {
        eventPin.gameObject.SetActive(isActive);
    }

    // Common Event Pin
    public void MovePin(PositionContainer pc, int eventType)
    {
        float tx = TransportingX(pc.x);
        float ty = TransportingY(pc.y);

        eventPin.SetEvent(eventType);
        eventPin.transform.localPosition = new UnityEngine.Vector3(tx, 0f, ty);
    }

    // Destroyn Build Event Pin
    public void MovePinDestroyBuild(PositionContainer pc, int eventType)
    {
        float tx = TransportingX(pc.x);
        float ty = TransportingY(pc.y);

        eventPin.SetEvent(eventType);
        eventPin.transform.localPosition = new UnityEngine.Vector3(tx, 0f, ty);

        // The effect is placed after the pin moves, so it appears at the pin's new world position.
        // It is re-enabled if hidden and replayed on each call.
        buildDestroyEffect.transform.position = eventPin.transform.position;

        if (!buildDestroyEffect.gameObject.activeInHierarchy)
            buildDestroyEffect.gameObject.SetActive(true);

        buildDestroyEffect.Play();
    }

    public void DestroyBuildGraphic(int teamType, int buildType, string lane)
    {
        DestroyBuildGraphic(teamType, buildType, lane, string.Empty);      
    }

    /// <summary>
    /// The index is buildType plus a lane offset (top 3, mid 4, bottom 5), and for buildType 0 a
    /// turret offset is added too (outer 10, inner 7, base 4). Examples: buildType 0, TOP_LANE,
    /// OUTER_TURRET gives 0+3+10 = 13 (BUILD_TOPT); INNER_TURRET gives 10 (BUILD_TOPLT);
    /// BASE_TURRET gives 7 (BUILD_TOPBART); buildType 1 on MID_LANE gives 5 (BUILD_MIDBAR).
    /// </summary>
    public void DestroyBuildGraphic(int teamType, int buildType, string lane, string turretType)
    {
        int index = buildType;
        int intType = -1;

        switch (lane)
        {
            case "TOP_LANE":
                {
                    intType = 0;
                }
                break;

            case "MID_LANE":
                {
                    intType = 1;
                }
                break;

            case "BOT_LANE":
                {
                    intType = 2;
                }
                break;
        }

        // An unknown lane leaves intType at -1, so no lane offset is added and index stays equal
        // to buildType.
        switch (intType)
        {
            case 0:
                {
                    index += 3;
                }
                break;

            case 1:
                {
                    index += 4;

                }
                break;

            case 2:
                {
                    index += 5;
                }
                break;
        }

        if (buildType == 0)
        {
            // Reset here so that an unknown or empty turretType, such as the one the
            // three-argument overload passes, adds no turret offset.
            intType = -1;

            switch (turretType)
            {
                case "OUTER_TURRET":
                    {
                        intType = 0;
                    }
                    break;

                case "INNER_TURRET":
                    {
                        intType = 1;
                    }
                    break;

                case "BASE_TURRET":
                    {
                        intType = 2;
                    }
                    break;
            }

            switch (intType)
            {
                case 0:
                    {
                        index += 10;
                    }
                    break;

                case 1:
                    {
                        index += 7;
                    }
                    break;

                case 2:
                    {
                        index += 4;
                    }
                    break;
            }
        }

        // Team values other than RED and BLUE hide nothing.
        switch (teamType)
        {
            case DataType.TeamType.RED:
                {
                    redTeamBuildings[index].gameObject.SetActive(false);
                }
                break;

            case DataType.TeamType.BLUE:
                {
                    blueTeamBuildings[index].gameObject.SetActive(false);
                }
                break;
        }
    }

    public void MovePlayerPin(int participantId, PositionContainer pc)
    {
        // A pin hidden by DeadPlayerPine is shown again on its next move.
        if (!playerPin[participantId].gameObject.activeInHierarchy)
            playerPin[participantId].gameObject.SetActive(true);

        playerPin[participantId].localPosition = new UnityEngine.Vector3(TransportingX(pc.x), 0f, TransportingY(pc.y));
    }

    public void DeadPlayerPine(int participantId)
    {
        playerPin[participantId].gameObject.SetActive(false);
    }
}
