/*
 * Pairs a usercmd MsgBomb with a configdb BombConfig as public fields, with no logic.
 */
using usercmd;

using configdb;
//玩家爆炸信息：

public class BombInfo
{
    public MsgBomb _msgBomb;
    public BombConfig _bombConfig;
}
