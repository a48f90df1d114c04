/*
 * Keeps one static table that maps each ProtocolEnum value to a combined Callback<object>
 * delegate, so several handlers can subscribe to one protocol. AddListener and RemoveListener
 * change entries under a lock, Invoke passes one object to every handler for a protocol, and
 * UnInit empties the table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace YunvaIM
{
    /// <summary>
    /// 监听事件管理器
    /// </summary>
    public static class EventListenerManager
    {
        /// <summary>
        /// 协议方法列表
        /// </summary>
        private static Dictionary<ProtocolEnum, System.Delegate> mProtocolEventTable = new Dictionary<ProtocolEnum, System.Delegate>();

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="protocolEnum">协议名字</param>
        /// <param name="kHandler">点击监听代理函数</param>
        public static void AddListener(ProtocolEnum protocolEnum, Callback<object> kHandler)
        {
            lock (mProtocolEventTable)
            {
                if (!mProtocolEventTable.ContainsKey(protocolEnum))
                {
                    // Storing null first lets the next line read the entry without a missing-key
                    // exception. Combining null with kHandler yields kHandler alone, and adding
                    // the same handler twice makes it run twice per Invoke.
                    mProtocolEventTable.Add(protocolEnum, null);
                }
                mProtocolEventTable[protocolEnum] = (Callback<object>)(mProtocolEventTable[protocolEnum]) + kHandler;
            }
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="protocolEnum">协议名字</param>
        /// <param name="kHandler">点击监听代理函数</param>
        public static void RemoveListener(ProtocolEnum protocolEnum, Callback<object> kHandler)
        {
            lock (mProtocolEventTable)
            {
                if (mProtocolEventTable.ContainsKey(protocolEnum))
                {
                    // Subtracting a handler that was never added leaves the chain unchanged.
                    mProtocolEventTable[protocolEnum] = (Callback<object>)(mProtocolEventTable[protocolEnum]) - kHandler;
                    // Removing the last handler leaves null, so the key is dropped and the table
                    // keeps no empty entries.
                    if (mProtocolEventTable[protocolEnum] == null)
                    {
                        mProtocolEventTable.Remove(protocolEnum);
                    }
                }
            }
        }

        /// <summary>
        /// 抛出协议
        /// </summary>
        /// <param name="protocolEnum">协议名字</param>
        /// <param name="arg1">数据</param>
        public static void Invoke(ProtocolEnum protocolEnum, object arg1)
        {
            // If one handler throws, the exception is logged and the handlers after it in the
            // chain do not run.
            try
            {
                System.Delegate kTemp;
                if (mProtocolEventTable.TryGetValue(protocolEnum, out kTemp))
                {
                    Callback<object> kCallback = kTemp as Callback<object>;
                    if (kCallback != null)
                    {
                        kCallback(arg1);
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Drops the listeners of every protocol at once.
        /// </summary>
        public static void UnInit()
        {
            mProtocolEventTable.Clear();
        }
    }
}
