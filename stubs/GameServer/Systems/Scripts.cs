// Stand-in for the game's server: its scripts' part the client reads: the country (server-wide) script variables and the answers to the scripts' message boxes.
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// The server's scripts. A country variable (MSGC2S_COUNTRY_GETVAR, 21/19 type 19: the boss windows' crystals,
    /// elites and rift bosses, the alchemy's day total, an activity preview) is answered with MSGS2C_COUNTRY_GETVAR
    /// (20/19 type 16 → NetManager.CountryInfo) carrying the request's country, name and client parameter: the
    /// stand-in runs none of the real server's scripts that set these, so each reads 0, as a variable never set.
    /// A message box's answer (MSGC2S_SCRIPT_MSGBOX, 21/56 type 1: UI_Message sends one for every box the server
    /// sent, e.g. the gift code's) goes back to the script that opened the box; the stand-in's boxes come from no
    /// script (script 0), so none waits on it and nothing is answered.
    /// </summary>
    public class Scripts : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_COUNTRY_GETVAR>();
                yield return Of<MSGC2S_SCRIPT_MSGBOX>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_SCRIPT_MSGBOX>())
            {
                MSGC2S_SCRIPT_MSGBOX box = MySerializer.Deserialize<MSGC2S_SCRIPT_MSGBOX>(body);
                Log.Info(c.Name, "message box of script " + box.nScriptID + " answered " + box.nReturn + ": no script waits on it, no answer");
                return;
            }
            MSGC2S_COUNTRY_GETVAR m = MySerializer.Deserialize<MSGC2S_COUNTRY_GETVAR>(body);
            MSGS2C_COUNTRY_GETVAR r = new MSGS2C_COUNTRY_GETVAR();
            r.countryid = m.countryid;
            r.szVarName = m.szVarName;
            r.clientparam = m.clientparam;
            c.Send(r);
            Log.Info(c.Name, "country variable '" + m.szVarName + "' of country " + m.countryid + ": " + r.nValue);
        }
    }
}
