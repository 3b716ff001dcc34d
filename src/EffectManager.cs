/*
 * Keeps the EffectNode objects created through Add. Each Update call advances the live nodes and
 * disposes and removes the nodes flagged dead. Clear disposes every node at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : Singleton<EffectManager> {
    private List<EffectNode> _EffectList;

    public EffectManager() {
        _EffectList = new List<EffectNode>();
    }
    /// <summary>
    /// The node is configured before it is tracked, and the caller gets the same instance back.
    /// </summary>
    public EffectNode Add(Transform parent, string effect, EffectType type, float time = 0) {
        EffectNode eff = new EffectNode();
        eff.Set(parent, effect, type, time);
        _EffectList.Add(eff);
        return eff;
    }
    public void Update() {
        if (_EffectList != null && _EffectList.Count != 0) {
            for (int i = 0; i < _EffectList.Count; i++) {
                if (_EffectList[i].m_bIsDead == false) {

                    _EffectList[i].Update();
                }
                else {
                    // RemoveAt(i) shifts the next node into slot i, so i is stepped back to visit
                    // that node instead of skipping it.
                    _EffectList[i].Dispose();
                    _EffectList.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    public void Clear() {
        if (_EffectList.Count == 0) {
            return;
        }
        for (int i = 0; i < _EffectList.Count; i++) {
            _EffectList[i].Dispose();
        }
        _EffectList.Clear();
    }
}
