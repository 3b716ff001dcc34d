/*
 * The client's side of the servers, made on first use and kept across scene loads. It fills the
 * message tables of the game connection (NetManager.instance, usercmd.MsgType ids) and the team
 * connection (NetManager.instanceTeam, usercmd.TeamCmd ids), sends the HTTP requests to the login
 * server LoginServer, logs in to the game and team servers (addresses from SrvExportConfig.xml),
 * sends the battle requests, and each frame runs both connections' received messages, their
 * heartbeats and the lost-link alert.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityNetwork;
using usercmd;

public class NetworkUpdater : MonoBehaviour
{
    public static string LoginServer = string.Empty;
    public static string LogoAccount = string.Empty;
    public static string LogoPassword = string.Empty;

    private static NetworkUpdater _instance;

    public static NetworkUpdater instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("NetworkUpdater");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<NetworkUpdater>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        NetManager.instance.RegHttpErrorType(typeof(RetErrorMsg));
        NetManager.instance.listenClose(Singleton<AlertMgr>.Instance.ShowNetDisconnectAlert);

        BallCmdModel ball = BallCmdModel.Instance;
        MessageData game = NetManager.instance.getMessageData;
        game.Reg<MsgLoginResult>((int)MsgType.Login, ball.OnLoginResult);
        game.Reg<MsgTop>((int)MsgType.Top, BattleDataModel.Instance.UpdateTopPlayers);
        game.Reg<MsgPlayer>((int)MsgType.AddPlayer, ball.AddPlayer);
        game.Reg<MsgRemovePlayer>((int)MsgType.RemovePlayer, msg => ball.RemovesPlayer(msg.Id));
        game.Reg<MsgScene>((int)MsgType.Scene, msg =>
        {
            msg.Moves.ForEach(ball.AddPlayerMove);
            msg.BombMoves.ForEach(Singleton<BombMgr>.Instance.BombMove);
        });
        game.Reg<PlayerMove>((int)MsgType.PlayerMoveCmd, ball.AddPlayerMove);
        game.Reg<BombMove>((int)MsgType.BombMoveCmd, msg => Singleton<BombMgr>.Instance.BombMove(msg));
        game.Reg<MsgRelife>((int)MsgType.ReLife, ball.AddPlayerReLife);
        game.Reg<MsgDeath>((int)MsgType.Death, ball.AddPlayerDeath);
        game.Reg<DeathBox>((int)MsgType.DeathBoxCmd, ball.AddHeroDeath);
        game.Reg<MsgEndRoom>((int)MsgType.EndRoom, ball.RoomEnd);
        game.Reg<MsgBombList>((int)MsgType.BombAdd, msg => ball.AddBomb(msg.Bombs));
        game.Reg<MsgBombExp>((int)MsgType.BombRemove, ball.RemoveBomb);
        game.Reg<MsgBombExp>((int)MsgType.BombExp, ball.RemoveBomb);
        game.Reg<MsgKillObj>((int)MsgType.KillObj, msg => ball.OnKillObj(msg.Id));
        game.Reg<MsgSceneItemList>((int)MsgType.SceneItemAdd, msg => ball.AddSceneItem(msg.Items));
        game.Reg<MsgSceneItemDel>((int)MsgType.SceneItemRemove, msg => ball.RemoveSceneItem(msg.Items));
        game.Reg<MsgSceneObjList>((int)MsgType.SceneObjAdd, msg => ball.AddCellObj(msg.Objs));
        game.Reg<FrameMsgSync>((int)MsgType.FrameMsgList, FrameMsgProcess.Instance.AddFrameMsg);

        NetManager.instanceTeam.getMessageData.Reg<RetSendNotice>((int)TeamCmd.SendNotice, msg => NoticMsgScrollMgr.instance.Open(msg));
    }

    void Update()
    {
        NetManager.instance.Update();
        NetManager.instanceTeam.Update();
        HeartBeat(NetManager.instance, (int)MsgType.HeartBeat);
        HeartBeat(NetManager.instanceTeam, (int)TeamCmd.HeartBeat);
    }

    // Once logged in, a heartbeat goes when nothing was sent for NetManager.HeartPackTime.
    static void HeartBeat(NetManager net, int msgId)
    {
        if (net.isConnectedLoginOK && Time.realtimeSinceStartup > net.SendHeartTime)
        {
            net.Send(msgId, new MsgHeartBeat());
        }
    }

    #region http
    // The account login with the stored id, account and password (or LogoAccount/LogoPassword when
    // set). LoginPanel passes null as the second argument; nothing is given there.
    public void HttpReqLogo(Action<RetLoginMsg, RetErrorMsg> cb, object unused = null)
    {
        string account = LogoAccount.Length > 0 ? LogoAccount : LocalDataManager.PlayerAccount;
        string password = LogoPassword.Length > 0 ? LogoPassword : LocalDataManager.PlayerPassword;
        NetManager.instance.httpRequest(LoginServer, (int)MsgType.Login, cb, LocalDataManager.ID, account, password);
    }

    public void HttpReqDetailInfo(Action<RetDetailInfo, RetErrorMsg> cb)
    {
        NetManager.instance.httpRequest(LoginServer, (int)MsgType.DetailInfo, cb, LocalDataManager.ID);
    }

    public void HttpReqMathList(Action<RetMatchList, RetErrorMsg> cb)
    {
        NetManager.instance.httpRequest(LoginServer, (int)MsgType.MatchList, cb, LocalDataManager.ID);
    }

    // A new player's random icon (LoginPanel.Init) is asked for before the account login has given
    // an id, which the server would refuse; the request waits for the id.
    public void HttpReqSetIcon(Action<RetErrorMsg> cb, int icon)
    {
        StartCoroutine(AfterAccount(() => NetManager.instance.httpRequest(LoginServer, (int)MsgType.SetIcon, cb, LocalDataManager.ID, icon)));
    }

    IEnumerator AfterAccount(Action request)
    {
        while (LocalDataManager.ID == 0)
        {
            yield return null;
        }
        request();
    }
    #endregion

    #region tcp
    public void ConnectTeamSever()
    {
        StartCoroutine(ConnectAndLogin(NetManager.instanceTeam, "TeamServer", (int)TeamCmd.Login,
            new MsgTeamLogin { Id = LocalDataManager.ID }));
    }

    // The game server knows the player by the account id, sent as key.
    public void login(string name)
    {
        LocalDataManager.PlayerName = name;
        StartCoroutine(ConnectAndLogin(NetManager.instance, "GameServer", (int)MsgType.Login,
            new MsgLogin { name = name, key = LocalDataManager.ID.ToString(), carrer = (uint)LocalDataManager.CarrerId }));
    }

    // Sends the login once connected (NetManager.Send drops packets before that), waiting up to
    // 10 s; LoginOk then starts the heartbeat and the lost-link check.
    IEnumerator ConnectAndLogin(NetManager net, string server, int msgId, object msg)
    {
        XmlServerData address = ConfigManager.Instance.SrvXmlData;
        net.Connect(address.Get(server, "ip"), int.Parse(address.Get(server, "port")));
        float timeout = Time.realtimeSinceStartup + 10;
        while (!net.isConnected)
        {
            if (Time.realtimeSinceStartup > timeout)
            {
                Debuger.LogWarning(server + " 连接失败");
                yield break;
            }
            yield return null;
        }
        net.Send(msgId, msg);
        net.LoginOk = true;
    }

    public void ReqPlayerMove(int dirX, int dirZ, int curPosX, int curPosZ)
    {
        NetManager.instance.Send((int)MsgType.Move, new MsgMove { X = dirX, Z = dirZ, Realposx = curPosX, Realposz = curPosZ });
    }

    public void ReqMsgBombAdd(int x, int y)
    {
        NetManager.instance.Send((int)MsgType.BombAdd, new MsgBombAdd { Realposx = x, Realposz = y });
    }

    public void ReqPlayerReLife()
    {
        NetManager.instance.Send((int)MsgType.ReLife, new MsgRelife { Id = LocalDataManager.ID });
    }
    #endregion
}
