// Stand-in for the TalkingData game analytics SDK: it keeps the events it is given, in order, and logs
// them; the device id is derived from the machine. Nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class TalkingDataGA
{
    /// <summary>Every call that reached the SDK, in order, as "name arg1 arg2 ...".</summary>
    public static readonly List<string> events = new List<string>();

    internal static void Record(string name, params object[] args)
    {
        string line = name;
        foreach (object a in args) line += " " + a;
        events.Add(line);
        Debug.Log("TalkingData: " + line);
    }

    public static void OnStart(string appId, string channelId)
    {
        Record("start", appId, channelId);
    }

    public static void OnEnd()
    {
        Record("end");
    }

    public static string GetDeviceId()
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName));
            return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("account", accountId);
        TDGAAccount account = new TDGAAccount();
        return account;
    }
}

public class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        TalkingDataGA.Record("missionBegin", missionId);
    }

    public static void OnCompleted(string missionId)
    {
        TalkingDataGA.Record("missionCompleted", missionId);
    }
}

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Record("chargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        TalkingDataGA.Record("chargeSuccess", orderId);
    }
}
