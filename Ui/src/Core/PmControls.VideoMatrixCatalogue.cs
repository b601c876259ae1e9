/*
 * Fills controlsAvailable with the fixed set of controls defined by the literal arguments below,
 * and brackets that work with calls that take controlSource. FillControlsAvailable first hands
 * controlSource to cjy and controlsAvailable to cjz. It then makes a long run of Add calls, each
 * pairing a key returned by a parameterless member with a ControlActionData value, and last hands
 * controlSource to cka. Most values come from CreateControlActionData, fed an IDcorrespond result
 * together with a ControlActionFilter, a ModuleType and a ShortcutActionType; the rest are
 * constructed directly with empty strings. The method takes no parameters, so its output depends
 * only on those helpers and on the constants written in it.
 */
using System.Runtime.CompilerServices;
using Common.Collections;
using Shared.Enumerations;
using Shared.Models;

namespace Ui.Core {
    public sealed partial class PmControls {
        #region Ui Controls

        /// <summary>
        /// The NoInlining option tells the just-in-time compiler to keep this method as a separate
        /// call instead of copying its body into callers. It changes nothing about which entries
        /// are added, their values or the order of the Add calls, so it can be left in place when
        /// entries are edited.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillControlsAvailable() {
            // cjy receives controlSource before any entry is built, and cka receives the same
            // field only after the final Add, so these two calls enclose the whole fill. A new
            // entry belongs between them. Placing one after the cka call would add it outside that
            // bracket, and removing either call would leave the other unpaired.
            cjy(this.controlSource);
            // cjz is given controlsAvailable itself ahead of every Add, so whatever state it
            // leaves that collection in is the starting point for all the entries below. The
            // method does nothing else to the collection before adding, so what happens to entries
            // from an earlier call of FillControlsAvailable is decided by cjz alone.
            cjz(this.controlsAvailable);
            // Every line has the same shape. C# evaluates arguments left to right, so here auz()
            // runs first and yields the key, then IDcorrespond(9266) runs, then
            // CreateControlActionData receives that result with Output_Matrix,
            // Video_MainVideo_Matrix and Press, and only then does Add receive the key and the new
            // value. If any of these steps throws, the method stops at that line: no later entry
            // is added and cka is never called.
            this.controlsAvailable.Add(auz(), this.CreateControlActionData(IDcorrespond(9266), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // From here down to the first PressAndRelease line, entries differ only in the key
            // member and the IDcorrespond argument. Filter, module type and action stay
            // Output_Matrix, Video_MainVideo_Matrix and Press throughout. To add a similar
            // control, copy one of these lines and change just those two parts, keeping the other
            // three arguments as they are.
            this.controlsAvailable.Add(ava(), this.CreateControlActionData(IDcorrespond(9298), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avb(), this.CreateControlActionData(IDcorrespond(9330), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avc(), this.CreateControlActionData(IDcorrespond(9362), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avd(), this.CreateControlActionData(IDcorrespond(9394), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(ave(), this.CreateControlActionData(IDcorrespond(9426), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // The key members are not called in alphabetical order (ave on the line above, aun
            // here), and the IDcorrespond arguments do not rise steadily (9426 above, 9106 here).
            // The sequence written is the sequence executed, and the method applies no sort
            // afterwards, so no naming or numbering rule is checked when a line is placed.
            this.controlsAvailable.Add(aun(), this.CreateControlActionData(IDcorrespond(9106), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(auo(), this.CreateControlActionData(IDcorrespond(9164), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aup(), this.CreateControlActionData(IDcorrespond(9224), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // ars, arp and asj pass IDcorrespond arguments far above those of the lines just
            // before them, while filter, module type and action are unchanged. The argument is
            // handed on as a plain int literal, and nothing in this method compares it with its
            // neighbours, so the jump has no effect here.
            this.controlsAvailable.Add(ars(), this.CreateControlActionData(IDcorrespond(11790), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(arp(), this.CreateControlActionData(IDcorrespond(11726), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(asj(), this.CreateControlActionData(IDcorrespond(11758), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(asi(), this.CreateControlActionData(IDcorrespond(9666), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(ask(), this.CreateControlActionData(IDcorrespond(9630), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // The keys from atj to aub mostly follow letter order, but not strictly: ath comes
            // after atr, and ati appears further down between aul and aum. Searching by name is
            // therefore more reliable than reading position when looking for a given key in this
            // list.
            this.controlsAvailable.Add(atj(), this.CreateControlActionData(IDcorrespond(11824), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atk(), this.CreateControlActionData(IDcorrespond(11848), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atl(), this.CreateControlActionData(IDcorrespond(11872), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atm(), this.CreateControlActionData(IDcorrespond(11896), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atn(), this.CreateControlActionData(IDcorrespond(11920), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(ato(), this.CreateControlActionData(IDcorrespond(11944), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atp(), this.CreateControlActionData(IDcorrespond(11968), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atq(), this.CreateControlActionData(IDcorrespond(11992), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atr(), this.CreateControlActionData(IDcorrespond(12016), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(ath(), this.CreateControlActionData(IDcorrespond(12040), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // ats sits between ath and att by position, yet its IDcorrespond argument, 12288, is
            // larger than that of every other line from atj to aub. As elsewhere, the argument and
            // the line position are independent, and each line stands alone.
            this.controlsAvailable.Add(ats(), this.CreateControlActionData(IDcorrespond(12288), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(att(), this.CreateControlActionData(IDcorrespond(12072), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atu(), this.CreateControlActionData(IDcorrespond(12096), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atv(), this.CreateControlActionData(IDcorrespond(12120), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atw(), this.CreateControlActionData(IDcorrespond(12144), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atx(), this.CreateControlActionData(IDcorrespond(12168), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aty(), this.CreateControlActionData(IDcorrespond(12192), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(atz(), this.CreateControlActionData(IDcorrespond(12216), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aua(), this.CreateControlActionData(IDcorrespond(12240), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aub(), this.CreateControlActionData(IDcorrespond(12264), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aul(), this.CreateControlActionData(IDcorrespond(12328), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(ati(), this.CreateControlActionData(IDcorrespond(12388), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aum(), this.CreateControlActionData(IDcorrespond(12354), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // bap, bal, bam and ban keep the same Output_Matrix, Video_MainVideo_Matrix and Press
            // arguments as the lines above. Nothing in these calls separates them from the earlier
            // entries except the key and the IDcorrespond argument.
            this.controlsAvailable.Add(bap(), this.CreateControlActionData(IDcorrespond(9082), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bal(), this.CreateControlActionData(IDcorrespond(13944), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bam(), this.CreateControlActionData(IDcorrespond(13982), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(ban(), this.CreateControlActionData(IDcorrespond(14018), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(arw(), this.CreateControlActionData(IDcorrespond(9586), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // boz sits amid the ba-named keys with an IDcorrespond argument (40854) well outside
            // the range around it. Its place in the list is tied neither to its name nor to that
            // argument, which holds for the whole method.
            this.controlsAvailable.Add(boz(), this.CreateControlActionData(IDcorrespond(40854), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bav(), this.CreateControlActionData(IDcorrespond(13082), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // From baw through bbn the action switches to ShortcutActionType.PressAndRelease,
            // while Output_Matrix and Video_MainVideo_Matrix stay. These eighteen lines form the
            // longest unbroken PressAndRelease run in the method. The action is written out on
            // every line, so a copy taken from here carries PressAndRelease and a copy taken from
            // a Press run carries Press.
            this.controlsAvailable.Add(baw(), this.CreateControlActionData(IDcorrespond(13216), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bax(), this.CreateControlActionData(IDcorrespond(13248), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bay(), this.CreateControlActionData(IDcorrespond(13278), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(baz(), this.CreateControlActionData(IDcorrespond(13310), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bba(), this.CreateControlActionData(IDcorrespond(13340), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbb(), this.CreateControlActionData(IDcorrespond(13372), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbc(), this.CreateControlActionData(IDcorrespond(13402), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbd(), this.CreateControlActionData(IDcorrespond(13434), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbe(), this.CreateControlActionData(IDcorrespond(13464), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbf(), this.CreateControlActionData(IDcorrespond(13496), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbg(), this.CreateControlActionData(IDcorrespond(13526), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbh(), this.CreateControlActionData(IDcorrespond(13558), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbi(), this.CreateControlActionData(IDcorrespond(13588), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbj(), this.CreateControlActionData(IDcorrespond(13620), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbk(), this.CreateControlActionData(IDcorrespond(13650), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbl(), this.CreateControlActionData(IDcorrespond(13682), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbm(), this.CreateControlActionData(IDcorrespond(13712), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bbn(), this.CreateControlActionData(IDcorrespond(13744), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            // The action returns to Press with the same filter and module type. bbo to bbr and
            // then bbt are added here, but bbs, which falls between bbr and bbt by name, is added
            // much later, next to the first PsuControlIp entry. A search for the bb-named keys has
            // to cover both places.
            this.controlsAvailable.Add(bbo(), this.CreateControlActionData(IDcorrespond(13054), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bbp(), this.CreateControlActionData(IDcorrespond(13028), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bbq(), this.CreateControlActionData(IDcorrespond(13146), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bbr(), this.CreateControlActionData(IDcorrespond(13110), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bbt(), this.CreateControlActionData(IDcorrespond(13774), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // bew to bfa and then bff to bfj keep Output_Matrix, Video_MainVideo_Matrix and Press.
            // The second group's IDcorrespond arguments (13812 to 13920) are lower than the first
            // group's (14288 to 14402), so the arguments again do not follow line order.
            this.controlsAvailable.Add(bew(), this.CreateControlActionData(IDcorrespond(14288), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bex(), this.CreateControlActionData(IDcorrespond(14370), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bey(), this.CreateControlActionData(IDcorrespond(14310), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bez(), this.CreateControlActionData(IDcorrespond(14402), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bfa(), this.CreateControlActionData(IDcorrespond(14340), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bff(), this.CreateControlActionData(IDcorrespond(13812), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bfg(), this.CreateControlActionData(IDcorrespond(13838), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bfh(), this.CreateControlActionData(IDcorrespond(13866), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bfi(), this.CreateControlActionData(IDcorrespond(13890), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bfj(), this.CreateControlActionData(IDcorrespond(13920), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // bog to boj close this Video_MainVideo_Matrix stretch before the module type first
            // changes. Their IDcorrespond arguments, 8996 to 9062, are the four smallest passed
            // anywhere in this method.
            this.controlsAvailable.Add(bog(), this.CreateControlActionData(IDcorrespond(8996), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(boh(), this.CreateControlActionData(IDcorrespond(9018), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(boi(), this.CreateControlActionData(IDcorrespond(9042), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(boj(), this.CreateControlActionData(IDcorrespond(9062), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // boq to bov switch ModuleType to MX277_M while keeping Output_Matrix and Press. These
            // six entries are the first in the method whose module type is not
            // Video_MainVideo_Matrix. MX277_M appears again only on bok and bpf near the end, and
            // those two use filter None instead.
            this.controlsAvailable.Add(boq(), this.CreateControlActionData(IDcorrespond(14130), ControlActionFilter.Output_Matrix, ModuleType.MX277_M, ShortcutActionType.Press));
            this.controlsAvailable.Add(bor(), this.CreateControlActionData(IDcorrespond(14104), ControlActionFilter.Output_Matrix, ModuleType.MX277_M, ShortcutActionType.Press));
            this.controlsAvailable.Add(bos(), this.CreateControlActionData(IDcorrespond(14058), ControlActionFilter.Output_Matrix, ModuleType.MX277_M, ShortcutActionType.Press));
            this.controlsAvailable.Add(bot(), this.CreateControlActionData(IDcorrespond(14080), ControlActionFilter.Output_Matrix, ModuleType.MX277_M, ShortcutActionType.Press));
            this.controlsAvailable.Add(bou(), this.CreateControlActionData(IDcorrespond(14158), ControlActionFilter.Output_Matrix, ModuleType.MX277_M, ShortcutActionType.Press));
            this.controlsAvailable.Add(bov(), this.CreateControlActionData(IDcorrespond(14188), ControlActionFilter.Output_Matrix, ModuleType.MX277_M, ShortcutActionType.Press));
            // bow and boy go straight back to Video_MainVideo_Matrix after the MX277_M group, so
            // the entries of one module are not kept together. Any code that needs all entries of
            // one module has to look at the ModuleType argument, not at position.
            this.controlsAvailable.Add(bow(), this.CreateControlActionData(IDcorrespond(14218), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(boy(), this.CreateControlActionData(IDcorrespond(14254), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // baj and bak are the first entries with ControlActionFilter.None instead of
            // Output_Matrix. Module type and action match the surrounding lines, so the filter is
            // the only value that tells these two apart from their neighbours.
            this.controlsAvailable.Add(baj(), this.CreateControlActionData(IDcorrespond(15844), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bak(), this.CreateControlActionData(IDcorrespond(29590), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // bpz to bqk are twelve lines back on Output_Matrix with Video_MainVideo_Matrix and
            // Press. Within this run the IDcorrespond arguments rise and fall again (12992 first,
            // 12630 near the end), with no order imposed.
            this.controlsAvailable.Add(bpz(), this.CreateControlActionData(IDcorrespond(12992), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqa(), this.CreateControlActionData(IDcorrespond(12952), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqb(), this.CreateControlActionData(IDcorrespond(12718), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqc(), this.CreateControlActionData(IDcorrespond(12692), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqd(), this.CreateControlActionData(IDcorrespond(12740), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqe(), this.CreateControlActionData(IDcorrespond(12766), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqf(), this.CreateControlActionData(IDcorrespond(12794), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqg(), this.CreateControlActionData(IDcorrespond(12822), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqh(), this.CreateControlActionData(IDcorrespond(12860), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqi(), this.CreateControlActionData(IDcorrespond(12902), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqj(), this.CreateControlActionData(IDcorrespond(12630), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqk(), this.CreateControlActionData(IDcorrespond(12660), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // bql and bqm combine filter None with PressAndRelease. That pairing occurs elsewhere
            // only on two-line runs in the IPcontrol and IpRelayModule groups and on a nine-line
            // run near the end. cjt and cju right after keep None but return to Press.
            this.controlsAvailable.Add(bql(), this.CreateControlActionData(IDcorrespond(62920), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bqm(), this.CreateControlActionData(IDcorrespond(62956), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(cjt(), this.CreateControlActionData(IDcorrespond(62992), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(cju(), this.CreateControlActionData(IDcorrespond(63036), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // auq to auy are the only entries in the method that use
            // ControlActionFilter.Input_Matrix; every other entry uses Output_Matrix, None or
            // BitsPerPixel_Matrix. Module type and action match the entries around them, so only
            // the filter sets these nine apart.
            this.controlsAvailable.Add(auq(), this.CreateControlActionData(IDcorrespond(12414), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aur(), this.CreateControlActionData(IDcorrespond(12438), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aus(), this.CreateControlActionData(IDcorrespond(12462), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aut(), this.CreateControlActionData(IDcorrespond(12486), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(auu(), this.CreateControlActionData(IDcorrespond(12510), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(auv(), this.CreateControlActionData(IDcorrespond(12534), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(auw(), this.CreateControlActionData(IDcorrespond(12558), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aux(), this.CreateControlActionData(IDcorrespond(12582), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(auy(), this.CreateControlActionData(IDcorrespond(12606), ControlActionFilter.Input_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // bqn to bbu are twenty-one Output_Matrix, Video_MainVideo_Matrix, Press entries.
            // Their IDcorrespond arguments rise on every line, from 14434 to 15194, unlike most of
            // the method. Nothing here reads that order, so inserting a line out of sequence
            // changes no other entry.
            this.controlsAvailable.Add(bqn(), this.CreateControlActionData(IDcorrespond(14434), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqo(), this.CreateControlActionData(IDcorrespond(14472), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqp(), this.CreateControlActionData(IDcorrespond(14510), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqq(), this.CreateControlActionData(IDcorrespond(14548), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqr(), this.CreateControlActionData(IDcorrespond(14586), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqs(), this.CreateControlActionData(IDcorrespond(14624), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqt(), this.CreateControlActionData(IDcorrespond(14662), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqu(), this.CreateControlActionData(IDcorrespond(14700), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqv(), this.CreateControlActionData(IDcorrespond(14738), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqw(), this.CreateControlActionData(IDcorrespond(14776), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqx(), this.CreateControlActionData(IDcorrespond(14814), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqy(), this.CreateControlActionData(IDcorrespond(14852), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bqz(), this.CreateControlActionData(IDcorrespond(14890), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bra(), this.CreateControlActionData(IDcorrespond(14928), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(brb(), this.CreateControlActionData(IDcorrespond(14966), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(brc(), this.CreateControlActionData(IDcorrespond(15004), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(brd(), this.CreateControlActionData(IDcorrespond(15042), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bre(), this.CreateControlActionData(IDcorrespond(15080), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(brf(), this.CreateControlActionData(IDcorrespond(15118), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(brg(), this.CreateControlActionData(IDcorrespond(15156), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bbu(), this.CreateControlActionData(IDcorrespond(15194), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // ary and brk skip both CreateControlActionData and IDcorrespond. Their value is a new
            // ControlActionData built directly from two string.Empty arguments with
            // ControlActionFilter.BitsPerPixel_Matrix. They are the first two of fourteen
            // BitsPerPixel_Matrix entries, and all fourteen are built this way, so none of them
            // triggers an IDcorrespond call.
            this.controlsAvailable.Add(ary(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(brk(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // cck uses ModuleType.PsuControlIp in the middle of Video_MainVideo_Matrix entries.
            // The only other PsuControlIp entry, ccl, is added much later, after the IPcontrol
            // group, so the two are not next to each other.
            this.controlsAvailable.Add(cck(), this.CreateControlActionData(IDcorrespond(10178), ControlActionFilter.Output_Matrix, ModuleType.PsuControlIp, ShortcutActionType.Press));
            // bbs and asl, then avf to avn, return to Video_MainVideo_Matrix with Output_Matrix
            // and Press. This is the last Video_MainVideo_Matrix stretch before the IPcontrol
            // group begins. avf to avn pass IDcorrespond arguments that rise from 10276 to 10532.
            this.controlsAvailable.Add(bbs(), this.CreateControlActionData(IDcorrespond(13182), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(asl(), this.CreateControlActionData(IDcorrespond(9540), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avf(), this.CreateControlActionData(IDcorrespond(10276), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avg(), this.CreateControlActionData(IDcorrespond(10308), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avh(), this.CreateControlActionData(IDcorrespond(10340), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avi(), this.CreateControlActionData(IDcorrespond(10372), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avj(), this.CreateControlActionData(IDcorrespond(10404), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avk(), this.CreateControlActionData(IDcorrespond(10436), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avl(), this.CreateControlActionData(IDcorrespond(10468), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avm(), this.CreateControlActionData(IDcorrespond(10500), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avn(), this.CreateControlActionData(IDcorrespond(10532), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // Thirty-two IPcontrol entries in a row, bso to btv, use filter None and Press. bti
            // and btj, which fall between bth and btk by name, are added further down with
            // Output_Matrix. Key names predict neither the filter nor the position of an entry.
            this.controlsAvailable.Add(bso(), this.CreateControlActionData(IDcorrespond(15738), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsp(), this.CreateControlActionData(IDcorrespond(15792), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsq(), this.CreateControlActionData(IDcorrespond(63076), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsr(), this.CreateControlActionData(IDcorrespond(63126), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bss(), this.CreateControlActionData(IDcorrespond(63174), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bst(), this.CreateControlActionData(IDcorrespond(63230), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsu(), this.CreateControlActionData(IDcorrespond(63284), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsv(), this.CreateControlActionData(IDcorrespond(63338), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsw(), this.CreateControlActionData(IDcorrespond(63390), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsx(), this.CreateControlActionData(IDcorrespond(63448), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsy(), this.CreateControlActionData(IDcorrespond(63504), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bsz(), this.CreateControlActionData(IDcorrespond(63566), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bta(), this.CreateControlActionData(IDcorrespond(63626), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btb(), this.CreateControlActionData(IDcorrespond(63680), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btc(), this.CreateControlActionData(IDcorrespond(63732), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btd(), this.CreateControlActionData(IDcorrespond(63786), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bte(), this.CreateControlActionData(IDcorrespond(63838), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btf(), this.CreateControlActionData(IDcorrespond(63894), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btg(), this.CreateControlActionData(IDcorrespond(63948), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bth(), this.CreateControlActionData(IDcorrespond(64018), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            // btk and btl break the run of large IDcorrespond arguments with 15620 and 15680,
            // while filter, module type and action stay the same. They differ from the lines
            // around them only in key and argument.
            this.controlsAvailable.Add(btk(), this.CreateControlActionData(IDcorrespond(15620), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btl(), this.CreateControlActionData(IDcorrespond(15680), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btm(), this.CreateControlActionData(IDcorrespond(64086), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btn(), this.CreateControlActionData(IDcorrespond(64144), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bto(), this.CreateControlActionData(IDcorrespond(64200), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btp(), this.CreateControlActionData(IDcorrespond(64260), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btq(), this.CreateControlActionData(IDcorrespond(64318), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btr(), this.CreateControlActionData(IDcorrespond(64380), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bts(), this.CreateControlActionData(IDcorrespond(64440), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btt(), this.CreateControlActionData(IDcorrespond(64502), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btu(), this.CreateControlActionData(IDcorrespond(64562), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btv(), this.CreateControlActionData(IDcorrespond(64630), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            // In the rest of the IPcontrol group the filter alternates from line to line: btw
            // Output_Matrix, btx None, bty Output_Matrix, btz None, then bua and buh
            // Output_Matrix. Each line carries its own filter, so copying a neighbour does not
            // guarantee the intended one.
            this.controlsAvailable.Add(btw(), this.CreateControlActionData(IDcorrespond(15250), ControlActionFilter.Output_Matrix, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btx(), this.CreateControlActionData(IDcorrespond(15330), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bty(), this.CreateControlActionData(IDcorrespond(10564), ControlActionFilter.Output_Matrix, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btz(), this.CreateControlActionData(IDcorrespond(15288), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(bua(), this.CreateControlActionData(IDcorrespond(10620), ControlActionFilter.Output_Matrix, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(buh(), this.CreateControlActionData(IDcorrespond(10804), ControlActionFilter.Output_Matrix, ModuleType.IPcontrol, ShortcutActionType.Press));
            // bub and buc are the only PressAndRelease entries in the IPcontrol group, and they
            // also use None. bti and btj after them return to Output_Matrix and Press and close
            // the group, which runs from bso to btj.
            this.controlsAvailable.Add(bub(), this.CreateControlActionData(IDcorrespond(10866), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(buc(), this.CreateControlActionData(IDcorrespond(10910), ControlActionFilter.None, ModuleType.IPcontrol, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bti(), this.CreateControlActionData(IDcorrespond(10678), ControlActionFilter.Output_Matrix, ModuleType.IPcontrol, ShortcutActionType.Press));
            this.controlsAvailable.Add(btj(), this.CreateControlActionData(IDcorrespond(10742), ControlActionFilter.Output_Matrix, ModuleType.IPcontrol, ShortcutActionType.Press));
            // ccl is the second and last PsuControlIp entry. It is placed between the last
            // IPcontrol entry and the first IpRelayModule entry, and with cck it makes up every
            // PsuControlIp entry in the method.
            this.controlsAvailable.Add(ccl(), this.CreateControlActionData(IDcorrespond(10226), ControlActionFilter.Output_Matrix, ModuleType.PsuControlIp, ShortcutActionType.Press));
            // bww and bwx open the IpRelayModule group with Output_Matrix and Press. The group
            // runs without a break to byw, fifty-three lines, and no other line in the method uses
            // IpRelayModule.
            this.controlsAvailable.Add(bww(), this.CreateControlActionData(IDcorrespond(11318), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bwx(), this.CreateControlActionData(IDcorrespond(11366), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            // bwy to byb are twenty-eight lines with None and Press. bxw and bxx, which fall
            // between bxv and bxy by name, are not among them; they are added later with
            // Output_Matrix, next to byo.
            this.controlsAvailable.Add(bwy(), this.CreateControlActionData(IDcorrespond(64696), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bwz(), this.CreateControlActionData(IDcorrespond(64740), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxa(), this.CreateControlActionData(IDcorrespond(64782), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxb(), this.CreateControlActionData(IDcorrespond(64848), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxc(), this.CreateControlActionData(IDcorrespond(64912), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxd(), this.CreateControlActionData(IDcorrespond(64970), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxe(), this.CreateControlActionData(IDcorrespond(65026), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxf(), this.CreateControlActionData(IDcorrespond(65084), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxg(), this.CreateControlActionData(IDcorrespond(65140), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxh(), this.CreateControlActionData(IDcorrespond(65190), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxi(), this.CreateControlActionData(IDcorrespond(65238), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxj(), this.CreateControlActionData(IDcorrespond(65296), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxk(), this.CreateControlActionData(IDcorrespond(65352), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxl(), this.CreateControlActionData(IDcorrespond(65400), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxm(), this.CreateControlActionData(IDcorrespond(65446), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxn(), this.CreateControlActionData(IDcorrespond(65502), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxo(), this.CreateControlActionData(IDcorrespond(65556), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxp(), this.CreateControlActionData(IDcorrespond(65608), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxq(), this.CreateControlActionData(IDcorrespond(65658), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxr(), this.CreateControlActionData(IDcorrespond(65706), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxs(), this.CreateControlActionData(IDcorrespond(65752), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxt(), this.CreateControlActionData(IDcorrespond(65800), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxu(), this.CreateControlActionData(IDcorrespond(65846), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxv(), this.CreateControlActionData(IDcorrespond(65896), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxy(), this.CreateControlActionData(IDcorrespond(65944), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxz(), this.CreateControlActionData(IDcorrespond(65986), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bya(), this.CreateControlActionData(IDcorrespond(66026), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byb(), this.CreateControlActionData(IDcorrespond(66068), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            // From byc on, the filter changes from line to line again. byc and byd use
            // Output_Matrix, bye uses None, byf uses Output_Matrix, and byg, byh and byi use None.
            // All of them keep IpRelayModule and Press.
            this.controlsAvailable.Add(byc(), this.CreateControlActionData(IDcorrespond(15376), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byd(), this.CreateControlActionData(IDcorrespond(11030), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bye(), this.CreateControlActionData(IDcorrespond(66108), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byf(), this.CreateControlActionData(IDcorrespond(10994), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byg(), this.CreateControlActionData(IDcorrespond(10958), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byh(), this.CreateControlActionData(IDcorrespond(66144), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byi(), this.CreateControlActionData(IDcorrespond(66188), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.Press));
            // byj and byk are PressAndRelease with None. byl and bym follow with Output_Matrix and
            // Press, then byq and byr are PressAndRelease with None again. This group's
            // PressAndRelease entries therefore come as two pairs separated by two Press lines.
            this.controlsAvailable.Add(byj(), this.CreateControlActionData(IDcorrespond(11066), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(byk(), this.CreateControlActionData(IDcorrespond(11098), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(byl(), this.CreateControlActionData(IDcorrespond(11174), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bym(), this.CreateControlActionData(IDcorrespond(11134), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byq(), this.CreateControlActionData(IDcorrespond(11238), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(byr(), this.CreateControlActionData(IDcorrespond(11276), ControlActionFilter.None, ModuleType.IpRelayModule, ShortcutActionType.PressAndRelease));
            // byn, byp, byo, bxw, bxx, bys to byv and byw are the last ten IpRelayModule lines,
            // all Output_Matrix and Press. byp is added before byo, and bys to byv pass arguments
            // from 51202 to 51382, far above the other lines in the group.
            this.controlsAvailable.Add(byn(), this.CreateControlActionData(IDcorrespond(11412), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byp(), this.CreateControlActionData(IDcorrespond(11468), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byo(), this.CreateControlActionData(IDcorrespond(11508), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxw(), this.CreateControlActionData(IDcorrespond(11562), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bxx(), this.CreateControlActionData(IDcorrespond(11620), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(bys(), this.CreateControlActionData(IDcorrespond(51202), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byt(), this.CreateControlActionData(IDcorrespond(51262), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byu(), this.CreateControlActionData(IDcorrespond(51320), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byv(), this.CreateControlActionData(IDcorrespond(51382), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            this.controlsAvailable.Add(byw(), this.CreateControlActionData(IDcorrespond(11676), ControlActionFilter.Output_Matrix, ModuleType.IpRelayModule, ShortcutActionType.Press));
            // cav to cay are the method's only Video1_200 entries: four lines with Output_Matrix
            // and Press whose IDcorrespond arguments rise from 10064 to 10148.
            this.controlsAvailable.Add(cav(), this.CreateControlActionData(IDcorrespond(10064), ControlActionFilter.Output_Matrix, ModuleType.Video1_200, ShortcutActionType.Press));
            this.controlsAvailable.Add(caw(), this.CreateControlActionData(IDcorrespond(10092), ControlActionFilter.Output_Matrix, ModuleType.Video1_200, ShortcutActionType.Press));
            this.controlsAvailable.Add(cax(), this.CreateControlActionData(IDcorrespond(10120), ControlActionFilter.Output_Matrix, ModuleType.Video1_200, ShortcutActionType.Press));
            this.controlsAvailable.Add(cay(), this.CreateControlActionData(IDcorrespond(10148), ControlActionFilter.Output_Matrix, ModuleType.Video1_200, ShortcutActionType.Press));
            // bdf to bdw are eighteen Video_MainVideo_Matrix, Output_Matrix, Press lines. Their
            // IDcorrespond arguments rise on every line, from 15908 to 16510. Like the rising run
            // earlier, nothing here relies on that order.
            this.controlsAvailable.Add(bdf(), this.CreateControlActionData(IDcorrespond(15908), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdg(), this.CreateControlActionData(IDcorrespond(15934), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdh(), this.CreateControlActionData(IDcorrespond(15960), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdi(), this.CreateControlActionData(IDcorrespond(15986), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdj(), this.CreateControlActionData(IDcorrespond(16012), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdk(), this.CreateControlActionData(IDcorrespond(16038), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdl(), this.CreateControlActionData(IDcorrespond(16064), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdm(), this.CreateControlActionData(IDcorrespond(16090), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdn(), this.CreateControlActionData(IDcorrespond(16116), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdo(), this.CreateControlActionData(IDcorrespond(16142), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdp(), this.CreateControlActionData(IDcorrespond(16188), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdq(), this.CreateControlActionData(IDcorrespond(16234), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdr(), this.CreateControlActionData(IDcorrespond(16280), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bds(), this.CreateControlActionData(IDcorrespond(16326), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdt(), this.CreateControlActionData(IDcorrespond(16372), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdu(), this.CreateControlActionData(IDcorrespond(16418), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdv(), this.CreateControlActionData(IDcorrespond(16464), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bdw(), this.CreateControlActionData(IDcorrespond(16510), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // baq and bar keep Output_Matrix but use PressAndRelease, while most other ba-named
            // keys near the start use Press. The action type is chosen line by line, not by any
            // key name group.
            this.controlsAvailable.Add(baq(), this.CreateControlActionData(IDcorrespond(16556), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bar(), this.CreateControlActionData(IDcorrespond(16594), ControlActionFilter.Output_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            // ccm and ccn are the only FavoritePro entries. Both use Output_Matrix and Press and
            // go through CreateControlActionData like the lines above.
            this.controlsAvailable.Add(ccm(), this.CreateControlActionData(IDcorrespond(16632), ControlActionFilter.Output_Matrix, ModuleType.FavoritePro, ShortcutActionType.Press));
            this.controlsAvailable.Add(ccn(), this.CreateControlActionData(IDcorrespond(16690), ControlActionFilter.Output_Matrix, ModuleType.FavoritePro, ShortcutActionType.Press));
            // asm to avw are twelve lines built directly with "" for both strings and
            // BitsPerPixel_Matrix. In C# "" and string.Empty are the same value, so these entries
            // and ary and brk end up with equal string arguments despite the different spelling.
            this.controlsAvailable.Add(asm(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(asn(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(aso(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avo(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avp(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avq(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avr(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avs(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avt(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avu(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avv(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(avw(), new ControlActionData("", "", ControlActionFilter.BitsPerPixel_Matrix, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // buj to bux are fifteen lines using ModuleType.MX277, a different enum member from
            // the MX277_M used earlier, with filter None. Like the BitsPerPixel_Matrix lines, they
            // are constructed directly with string.Empty and make no IDcorrespond call.
            this.controlsAvailable.Add(buj(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(buk(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(bul(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(bum(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(bun(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(buo(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(bup(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(buq(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(bur(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(bus(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(but(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(buu(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(buv(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(buw(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            this.controlsAvailable.Add(bux(), new ControlActionData(string.Empty, string.Empty, ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            // bdx to bef are nine Video_MainVideo_Matrix lines pairing None with PressAndRelease,
            // the longest run of that pairing. Their IDcorrespond arguments rise from 32264 to
            // 32456.
            this.controlsAvailable.Add(bdx(), this.CreateControlActionData(IDcorrespond(32264), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bdy(), this.CreateControlActionData(IDcorrespond(32288), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bdz(), this.CreateControlActionData(IDcorrespond(32312), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bea(), this.CreateControlActionData(IDcorrespond(32336), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(beb(), this.CreateControlActionData(IDcorrespond(32360), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bec(), this.CreateControlActionData(IDcorrespond(32384), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bed(), this.CreateControlActionData(IDcorrespond(32408), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bee(), this.CreateControlActionData(IDcorrespond(32432), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            this.controlsAvailable.Add(bef(), this.CreateControlActionData(IDcorrespond(32456), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.PressAndRelease));
            // bfl and beg are Video_MainVideo_Matrix entries with None and Press. bok and bpf
            // between them use MX277_M with None, unlike the earlier MX277_M group, whose entries
            // all use Output_Matrix.
            this.controlsAvailable.Add(bfl(), this.CreateControlActionData(IDcorrespond(66232), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            this.controlsAvailable.Add(bok(), this.CreateControlActionData(IDcorrespond(66260), ControlActionFilter.None, ModuleType.MX277_M, ShortcutActionType.Press));
            this.controlsAvailable.Add(bpf(), this.CreateControlActionData(IDcorrespond(66288), ControlActionFilter.None, ModuleType.MX277_M, ShortcutActionType.Press));
            this.controlsAvailable.Add(beg(), this.CreateControlActionData(IDcorrespond(66316), ControlActionFilter.None, ModuleType.Video_MainVideo_Matrix, ShortcutActionType.Press));
            // bvv is the only MX277 entry that goes through CreateControlActionData. The other
            // fifteen MX277 entries, buj to bux, are constructed directly with empty strings.
            this.controlsAvailable.Add(bvv(), this.CreateControlActionData(IDcorrespond(66334), ControlActionFilter.None, ModuleType.MX277, ShortcutActionType.Press));
            // cka runs only after every Add above has returned; an exception from any earlier line
            // skips it. New entries must go above this call so that they are already in
            // controlsAvailable when cka receives controlSource.
            cka(this.controlSource);
        }

        #endregion
    }
}
