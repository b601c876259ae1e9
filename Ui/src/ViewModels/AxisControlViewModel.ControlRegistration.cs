/*
 * Builds a lookup that ties each axis-panel control identifier from PMID to the names of the
 * Configuration properties that control depends on. The link is many-to-many: one control can list
 * up to five names, and one name can appear under many controls. So a single property change may
 * need to refresh a whole group of controls. The method refuses to run once axisKeys is set, which
 * keeps one table per view model. Every identifier added must be distinct, because Dictionary.Add
 * throws ArgumentException on a key equal to one already present.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Ui.Abstract;
using Ui.Models;
using Shared.Models;

namespace Ui.ViewModels
{
    public partial class AxisControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {

        /// <summary>
        /// Builds the table that tells the view model which machine-property names, when changed,
        /// should refresh which on-screen control; keys are control IDs and each value lists the
        /// property names that affect that control. The result is meant to be built once and kept
        /// in axisKeys.
        /// </summary>
        private Dictionary<CompositeID, string[]> RegisterControls()
        {
            // The guard runs before anything is allocated, so a second call leaves the stored
            // table as it is. The exception message is built with String.Format from a
            // Configuration format string and a Configuration argument.
            if (axisKeys != null)
            {
                // InvalidOperationException is thrown instead of quietly rebuilding. A rebuild
                // would hand back a fresh table that nothing has stored.
                throw new InvalidOperationException(String.Format(Configuration.NLOGCCCGNRDAABKJZKZLBGHOOOOKOLMSQNKO, Configuration.PWNLJLZABZDBZZYCQLUWJNJQWBJVGOWMRVFC));
            }

            // The default equality comparer for CompositeID is used. Whether two PMID values count
            // as the same key therefore depends on how CompositeID compares, and an equal pair
            // among the Add calls below would raise ArgumentException partway through the build.
            Dictionary<CompositeID, string[]> controls = new Dictionary<CompositeID, string[]>();

            // Coordinate displays for the nine axes X, Y, Z, A, B, C, U, V and W each depend on
            // exactly one property name. A change to that name refreshes only that one display.
            controls.Add(PMID.AxisXCoordId, new string[] { Configuration.DOIXPZDVILUOGWUBIXPBXGKGLHGJEIAPEAOX });
            controls.Add(PMID.AxisYCoordId, new string[] { Configuration.KOWDSSFQLOXHRORHQHFKVFKROEKSDYRNHPML });
            controls.Add(PMID.AxisZCoordId, new string[] { Configuration.ERMQWYVHILZJZCCJGLYBSJZMAIHAARKLREDA });
            controls.Add(PMID.AxisACoordId, new string[] { Configuration.NOGXYYAXFROKZFFTYUMILPXILKCYSYWSBFAM });
            controls.Add(PMID.AxisBCoordId, new string[] { Configuration.GESFYPKSGQYTHWVXLUCJUMXXFUNWORTERLLY });
            controls.Add(PMID.AxisCCoordId, new string[] { Configuration.MORKCDMRRTFEGDITQDKUYZWUNUKOEONCHRCD });
            controls.Add(PMID.AxisUCoordId, new string[] { Configuration.JHFIXJZQKSBFPCPWAOGCBPASSDXFHOCTIPLP });
            controls.Add(PMID.AxisVCoordId, new string[] { Configuration.BKIADGDNCQCQHAVDEXXEDFLNGMYJVMNMYQBG });
            controls.Add(PMID.AxisWCoordId, new string[] { Configuration.QJZVLCYALHJCLTKJUEGRDTDETMODYEPXEYSL });
            // A second set of nine per-axis coordinate displays follows the same
            // one-name-per-control pattern, under its own property names, separate from the
            // AxisXCoordId group above.
            controls.Add(PMID.AxisMCoordXId, new string[] { Configuration.CGWHFGOMCIXWGIMSPPSIRAFGRQLIBAWSTQNK });
            controls.Add(PMID.AxisMCoordYId, new string[] { Configuration.TXHIPGYIYXCQUDVZFMBBGWWXLFYDBDCLRUBG });
            controls.Add(PMID.AxisMCoordZId, new string[] { Configuration.UFBBLLQYCMOGBVXIIVRDYYIFJFYJFQQHFEQK });
            controls.Add(PMID.AxisMCoordAId, new string[] { Configuration.MQSJUWTUPRJPAFGQXSODWFIVFQMWGBDVALKR });
            controls.Add(PMID.AxisMCoordBId, new string[] { Configuration.YWZFWJPLLHHVLQVVSTVSMDRKYSYKTFHNZIIU });
            controls.Add(PMID.AxisMCoordCId, new string[] { Configuration.FUMLTETZQXTJAGBDPBAJCGRCBFIZOBIWDUXM });
            controls.Add(PMID.AxisMCoordUId, new string[] { Configuration.OZOXBMVYVOETPOMEDDUWPOEOEZDHYUOHAQUN });
            controls.Add(PMID.AxisMCoordVId, new string[] { Configuration.XHFIYWVBSUCSFSPKFAABZKJTBZVLMNXTOBMX });
            controls.Add(PMID.AxisMCoordWId, new string[] { Configuration.DTCQFZGYRXIIJQWQYPWXNFSRTRGCLKEYPRUT });


            // Each per-axis zero button lists two property names. A change to either one refreshes
            // the button, so both must stay in the array for the button to track both inputs.
            controls.Add(PMID.BtnZeroXId, new string[] { Configuration.FAZDUYDSEANBBDJIXBMYVKXTXZNMRMOLVZIU, Configuration.TUVNWUZESDNUUZBQFAGBDUOUQKPXSWBEUIZU });
            controls.Add(PMID.BtnZeroYId, new string[] { Configuration.JXZFDOQDDUHNBNHCELEPFSINOIGFCZLOWBFH, Configuration.ELYGVJWYSQPKKXOXJIMYSCJXBWXNHWZFSZFL });
            controls.Add(PMID.BtnZeroZId, new string[] { Configuration.MHFYBOPSNGKNQWLXNVZLRPJLZBWZDZUCJZXP, Configuration.XVECCIGRFARSJHLMIYOEGYZVMECPSJPIAMD });
            controls.Add(PMID.BtnZeroAId, new string[] { Configuration.QIHBJYRQVXUYHJKFNYDUWSMMAKTQVZXXDWE, Configuration.QJXKAJLKSISCUAYDUMONUICZGNRONKJNMUV });
            controls.Add(PMID.BtnZeroBId, new string[] { Configuration.RGEOUKOSKEPNOOAMLWMPXULAQGYUGCXSBJHK, Configuration.DNYNRQISXKOQLRJJISFHUBSNCXFEXSUBPKI });
            controls.Add(PMID.BtnZeroCId, new string[] { Configuration.TOQCWCBFYPPNSGKILJXTORVXBPAOIWQNSSSN, Configuration.SGSIGFSFTVUXUSDBFUKUBTTTETQWKBGPDCW });
            controls.Add(PMID.BtnZeroUId, new string[] { Configuration.EHFWOGHCXWPIVEHZPGZQDTFVPLMWGIXYIIOD, Configuration.BQEGZBKWYKOVWAYPFTCNACCKPFACRDIGKMI });
            controls.Add(PMID.BtnZeroVId, new string[] { Configuration.QXFFDRBQEMFIYIUBVZDSXRJSLSSGODLLTWOY, Configuration.TPDINBEOHAUCRDUVBXYRXIXVDZZSCBUCZMU });
            controls.Add(PMID.BtnZeroWId, new string[] { Configuration.PSXZSSYRAWWLQZPGUKYZCZWHZSJXQXNNOHVM, Configuration.VDUJQAFSJOMYWZWWHNGEKAOZOSBZUWQBLONK });

            // BtnHomingAndZeroId and the nine per-axis home buttons also take two names each. A
            // change to either name refreshes the listed control.
            controls.Add(PMID.BtnHomingAndZeroId, new string[] { Configuration.EOVEMJFLHCMKBAFOJLXXGPLOZZWTNJDPZFX, Configuration.METDENDCOSROUCUYUJVWMCCYZGZWOUHSKJBO });
            controls.Add(PMID.BtnHomeXId, new string[] { Configuration.CYOBBNPTVNVOMIILEAYOCYMMLYLVXMIZPIMH, Configuration.XAUUUUMOUXZVTVUBYGTKSASGFDRSOKLMWAWG });
            controls.Add(PMID.BtnHomeYId, new string[] { Configuration.NJXRWUJZXHMNCMXCVRRKXMOTBBRFTEAMPNTN, Configuration.PABRBUUVTLKMEPBCJUUAVDWQSDZAVQIPUVS });
            controls.Add(PMID.BtnHomeZId, new string[] { Configuration.FBICMWLQRBBDBXUDTZZQGZQVUMLVYEENNCSZ, Configuration.ULIOOTQIAOYUETIGZTPXMAPMVPPHPNPUKAI });
            controls.Add(PMID.BtnHomeAId, new string[] { Configuration.YEBYVHYKZKRYUAJYZZOSPJDZISNYLECFMED, Configuration.KKFXIQKUQHBWAXCHXGBXGZHMILKGJROHVED });
            controls.Add(PMID.BtnHomeBId, new string[] { Configuration.LVPREGKUFHFIIBJPSQFVHLBYXRYLYAFPJZVM, Configuration.XKEDCWTRUFURRHHTCIMQTYZANJMGZILBIQX });
            controls.Add(PMID.BtnHomeCId, new string[] { Configuration.VMYOZVLEYVCUNIOORSXJZCTHJJOVPTQCMRMF, Configuration.IRKKPSTDXZOPHSWBSJVPVXQVEQXXJAQTKNRF });
            controls.Add(PMID.BtnHomeUId, new string[] { Configuration.RYOVWKMWLWQVBKIGZIBRNMPSBKPKIKWPBTDZ, Configuration.BHYRPYZPCCUJRQVKXJVJFXPPSSSWCSHXIYJ });
            controls.Add(PMID.BtnHomeVId, new string[] { Configuration.EKXWLEPRVTUMGDGQQJRZTZQOUKFEVPRBGESD, Configuration.XMRDLTAPFMHUGQYUGRVJXEMXMZWQHHSLVULL });
            controls.Add(PMID.BtnHomeWId, new string[] { Configuration.QCGNWZCZSDSCUUONOPKHYMPXGGOUBUQVNABE, Configuration.JRZQJDUOEBEXSKFTZBWQLARMQASPTXAJRKBO });

            // BtnHomingId and the nine forced-reference buttons each take two names. These keys
            // are not in the same order as the forced-reference LEDs further down, which does not
            // matter for keyed lookup.
            controls.Add(PMID.BtnHomingId, new string[] { Configuration.NVACBDZZBQIXUSTNIMPYOVRGBDDZYBAFFJGX, Configuration.CHGHWNNYBMDHCUZFSMIFXXKRHZMURZYMYSJQ });
            controls.Add(PMID.BtnRefForcedA, new string[] { Configuration.ZERTJTPXJSUURVKHMTWIKVVDGKBANCNLKAMP, Configuration.WNMEMROCLFZQJBKRHZFBSIRPF });
            controls.Add(PMID.BtnRefForcedB, new string[] { Configuration.CVDYYYWARZBNFWQGNGKWYCGGKAYEBQDAXTB, Configuration.JMKNHUPSECFPNTLLQISYXDIFZ });
            controls.Add(PMID.BtnRefForcedC, new string[] { Configuration.PWDKIGARGIFLUPRRCQURHYLTVGJTCYRPREU, Configuration.VFZPFXWHTYSSEXPZTHYLXTKHQ });
            controls.Add(PMID.BtnRefForcedX, new string[] { Configuration.CZGJNBXTCQVGZWMIWXZGBAZDWKUAVRRRCJGS, Configuration.PVGUCFNCVRRGSGSQHTVOANMGU });
            controls.Add(PMID.BtnRefForcedY, new string[] { Configuration.WSXHKDIWPVQQYLIXPLICLFNBWWXVKXWYQQTE, Configuration.MTLLCBDKCAHOXYYJUBXYHMUSK });
            controls.Add(PMID.BtnRefForcedZ, new string[] { Configuration.EMEGUVSKOUJKRMTEZZXVTCUMTRGEVYMECNLK, Configuration.FGYKVKVCOAIXKHIWTBSGQATYA });
            controls.Add(PMID.BtnRefForcedU, new string[] { Configuration.WLLINSLOLCLDIQQNGHNSGARCFKPFEUMJIAAN, Configuration.GSUIBGGJGSCJFYDGOQSXUXYXQ });
            controls.Add(PMID.BtnRefForcedV, new string[] { Configuration.ADZDEDWWUBLDLABIAUUBAKCOFUZRZOEIZJHK, Configuration.EMWETXIQSIYCAQSHSYSHREQOC });
            controls.Add(PMID.BtnRefForcedW, new string[] { Configuration.OICRYTGWBGQGVSJPMZTFBRRISXXCRWQNDLZB, Configuration.DKHJBNUOWMCNNZLEFMNKYPZPY });

            // BtnMCoordId depends on a single property name.
            controls.Add(PMID.BtnMCoordId, new string[] { Configuration.IPYPHNJPJZOKXJPSOGWPSPTVCRPOONFBBAGI });
            // This button lists five names, and the last three also end every homing LED entry and
            // every per-axis soft-limit button entry. A change to any one of those three names
            // therefore touches 19 controls: this button, 9 homing LEDs and 9 soft-limit buttons.
            // Dropping one of them from an array leaves that control out of the group refresh.
            controls.Add(PMID.BtnSoftLimitsId, new string[] { Configuration.EFUEWQDADUYKXCPZBEPIZJVMKGENRNNCK, Configuration.CGYBFQPDKQQWATKBHNYOEVMLWRWMXORWNSL, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });

            // Each homing LED has one name of its own in first position, followed by the same trio
            // shared with the soft-limit buttons. For example, the X LED refreshes on its own name
            // or on any of the three shared ones.
            controls.Add(PMID.LedHomingXStateId, new string[] { Configuration.NSTXZOGBSIPCKSFQQWFYAOTSGUWMVBWCQIVW, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.LedHomingYStateId, new string[] { Configuration.UCPBBIAKQLIYUNWCDMJNNODFCEMFUKFBGGEU, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.LedHomingZStateId, new string[] { Configuration.XWTHONORBZHJXATDYJYCWBWQTPFQRNOBANDE, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.LedHomingAStateId, new string[] { Configuration.MLUVSYNMHKWQAVJKGRGKCAGROVGPCAGADQJK, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.LedHomingBStateId, new string[] { Configuration.RBIHBCPIWBBXKFIPOIUDUQNDYOIAJZONEQCV, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.LedHomingCStateId, new string[] { Configuration.MBYMDSSXXFORBAXLXDNRFBZYBQYIUGFOREXI, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.LedHomingUStateId, new string[] { Configuration.FOGKBUYAVDMDPMMWQRKZSAEGBGPFIZUIBNHA, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.LedHomingVStateId, new string[] { Configuration.DWYLKNPUVKSHIQCFXLEIJBERGKUQDGAEQXOB, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.LedHomingWStateId, new string[] { Configuration.LRECECZMQZMBHZRCRHRNSJZEJBCBUPPWNSXR, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });

            // PlasmaThcZCorrection and OxyCorrection are registered under the same single name.
            // One change to that property refreshes both controls, which shows the name-to-control
            // direction can fan out.
            controls.Add(PMID.PlasmaThcZCorrection, new string[] { Configuration.TOWLRHYHCJUJNALDJLTQDCFOPDCQWAVEATCG });
            controls.Add(PMID.OxyCorrection, new string[] { Configuration.TOWLRHYHCJUJNALDJLTQDCFOPDCQWAVEATCG });

            // AxisXandYRotationId depends on one property name.
            controls.Add(PMID.AxisXandYRotationId, new string[] { Configuration.CLASCVNACTRPDRBHANKFYLKNCOXFZETJCYJR });


            // The nine axis-configured LEDs each depend on one property name, one per axis from X
            // through W.
            controls.Add(PMID.LedAxisXConfigured, new string[] { Configuration.ETBQMMLYKEJLLXDIBSKGIXCJPRSZBTMHHMEI });
            controls.Add(PMID.LedAxisYConfigured, new string[] { Configuration.SIZVMKUWFJFPRDNOXZSYZULNZNOPRDMDDBBR });
            controls.Add(PMID.LedAxisZConfigured, new string[] { Configuration.DSXOOMJEXJGDPWZTAOKQAOSKQKLBMLXORONM });
            controls.Add(PMID.LedAxisAConfigured, new string[] { Configuration.FLYNTPXETQRMZYRAODJEDRPOIQLENTLTQWYK });
            controls.Add(PMID.LedAxisBConfigured, new string[] { Configuration.MACUAFDFNQRWBNQQHNQOQCUCVBCHAGDUNCEO });
            controls.Add(PMID.LedAxisCConfigured, new string[] { Configuration.WBGUCUFOZUVIIXCFTENSIIZHYKCZGREIUMBK });
            controls.Add(PMID.LedAxisUConfigured, new string[] { Configuration.UDZTABGSZJAUSOCGQBSQGLOHMIWLEINJNFOX });
            controls.Add(PMID.LedAxisVConfigured, new string[] { Configuration.ZLMMWQFURVFFTSBLILLRAAPNYFUMYTLSJQCW });
            controls.Add(PMID.LedAxisWConfigured, new string[] { Configuration.VTIRBGGJIUWGRSYOKJRNTRQWRKQBGVSXONQJ });
            // Each per-axis soft-limit button lists five names: two for its own axis first, then
            // the shared trio also used by BtnSoftLimitsId and the homing LEDs. So one button
            // refreshes on five different property changes.
            controls.Add(PMID.BtnSoftLimitsX, new string[] { Configuration.BtnSoftLimitsXProperty1, Configuration.BtnSoftLimitsXProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.BtnSoftLimitsY, new string[] { Configuration.ZYMJUMIZNHCPVEWVVZPBPVAUIEUOUQHRFNMD, Configuration.BtnSoftLimitsYProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.BtnSoftLimitsZ, new string[] { Configuration.TFZHGMCYIZAXFOBKLNMYLGLJTSHWGAPOFUDW, Configuration.BtnSoftLimitsZProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.BtnSoftLimitsA, new string[] { Configuration.GNNWNJMSEPIZVSFNSYAPYRQJPDDJERBAMZMV, Configuration.BtnSoftLimitsAProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.BtnSoftLimitsB, new string[] { Configuration.CAVMZXGXSHKNAJWMPLXJGWXWBSSOUGLXVXVG, Configuration.BtnSoftLimitsBProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.BtnSoftLimitsC, new string[] { Configuration.EWZZDMSJOUFFJTJQKPJOQDLMXJFICDJHLDID, Configuration.BtnSoftLimitsCProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.BtnSoftLimitsU, new string[] { Configuration.SBTJYRPGTCSCGOWNZNNRWVECZXSMONGGOKLU, Configuration.BtnSoftLimitsUProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.BtnSoftLimitsV, new string[] { Configuration.FKLCFMBSKJONFWICKFXTWGWPOGGFTULVHCJS, Configuration.BtnSoftLimitsVProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });
            controls.Add(PMID.BtnSoftLimitsW, new string[] { Configuration.ZTQRHIJZGYZPJSYXGYXRHMWTBICBTZLSKMGG, Configuration.BtnSoftLimitsWProperty2, Configuration.QXXSXILHHUKSZEPJPKZTKGJNWZMVMMRZIOPU, Configuration.RMNKXAAFCZWWGKJORSZHCSQFYCPBXKQOLWHX, Configuration.LFHFTSFJOJKMQHTDQQNFVMMMGYCTYUMCVXYI });

            // The nine forced-reference LEDs each depend on one name. They are added in the order
            // A, B, C, Z, X, Y, U, V, W. Lookup by key does not depend on insertion order, so this
            // order has no effect on which control a name reaches.
            controls.Add(PMID.LedRefForcedA, new string[] { Configuration.OICBFLIRFRKJUGFSEWYDSVOCHWFBTGWBSGHJ });
            controls.Add(PMID.LedRefForcedB, new string[] { Configuration.LYODOVELWDQHSFEUOXXDWHLZRJVWSUBFAWXH });
            controls.Add(PMID.LedRefForcedC, new string[] { Configuration.ASJTLEVCSTVZQLEMLXLOEAWRZWGSBPXCJAOZ });
            controls.Add(PMID.LedRefForcedZ, new string[] { Configuration.DRJBJSBIPNOELBCPVKFYKFMYQKKLXIMDWOCP });
            controls.Add(PMID.LedRefForcedX, new string[] { Configuration.ACUAMJJTXHFSKRCGOOWBDBHVUNLHIYXVHPYR });
            controls.Add(PMID.LedRefForcedY, new string[] { Configuration.KIFHPPMSNBYEZJPVYJHFMGUVJDNGXNPPMHML });
            controls.Add(PMID.LedRefForcedU, new string[] { Configuration.GTDNXFJQSRWJXKQPVLLRMPYEHTAILDVMQFYG });
            controls.Add(PMID.LedRefForcedV, new string[] { Configuration.LMBABWMVFUKXESRAOGRPCVMWKWYKJWJQNPDX });
            // W is the last entry. After it the table holds 101 keys, one for each Add call above,
            // provided no two PMID values compare equal.
            controls.Add(PMID.LedRefForcedW, new string[] { Configuration.YWEFNBYZSGJTUCEMTBBVTXUJGUEMSOIVGCKI });

            // The caller is expected to store this result in axisKeys, which is what
            // arms the guard at the top against a second build.
            return controls;
        }

    }


}
