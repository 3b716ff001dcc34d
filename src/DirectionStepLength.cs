/*
 * The ways an explosion spreads, as SceneInterface.MoveWayToAngle reads them (0 up, 1 left,
 * 2 right, 4 down); the centre is 13, the way BombMgr gives a new explosion.
 */
public enum DirectionStepLength : uint
{
    EN_Direction_UP = 0,
    EN_Direction_Left = 1,
    EN_Direction_RIght = 2,
    EN_Direction_Down = 4,
    EN_Direction_Center = 13,
}
