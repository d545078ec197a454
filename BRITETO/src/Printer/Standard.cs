/*
 * Maps the vendor setting held in the static company field to the array of printer model names it
 * supports, and subclasses BasePrinter with two constructors that pass a model name, or an empty
 * one, to the base constructor. PrinterUtility reads SupportPrinterList, so its list and ComboBox
 * helpers show whatever company holds at the moment of the call. Most settings return one of the
 * readonly per-vendor arrays as it is. The DEBUG setting builds a merged 164-entry array on each
 * read, and any unmatched setting, including the initial one, falls back to the 75-entry default
 * list.
 */
namespace BRITETO.Printer
{
    /// <summary>
    /// PRT打印机控制程序
    /// </summary>
    public class Standard : BasePrinter
    {
        /// <summary>
        /// 供应商，请设置为PRT
        /// </summary>
        public static OemCompany company = OemCompany.BRITETO;

        /// <summary>
        /// 所有PRT打印机型号名称
        /// </summary>
        internal static readonly string[] BRITETOSupportPrinterList = new string[]
        {
            "TP582","TP80B","TP801","TP805","TP805L","TP806","TP808","TP809","POS58A","PPTII-A(ETH)","PPTII-A(LPT)","PPTII-A(COM)","PPD3","D21","D31","HD58","HD80","LPQ58","HY58","Q21","LPQ80","HY80","Q31","LPQ118","HY118","Q41","YT102","LPG4","HD100","HD300","HT100","HT130","HT300","HT330","HY880","JT888","MLP2","MPD2","MPT-II","MPT-III","MPS3","MPT-II(BT4.0)","MPTEII","MPTII-LV","HT3000","HY980","HLP106A","HLP106B","HLP106D","HLP106E","HLP106S","HLP106S-UE","HLP106S-PBU","AR5C","MPT8","M81","PT561","PT562","PT723C","MPT58-LV","N41","R42","R42D","HD2000","HY3000","HM-Z3","HM-A300","HM-T300","HM-E200","HT100","TP80A","KP806","PT72A","P35","E210_C"            
        };

        /// <summary>
        /// DALNERIX 打印机型号名称
        /// </summary>
        internal static readonly string[] DALNERIX_LPQSupportPrinterList = new string[]
        {
            "LPQ80","LPQ58","LPQ118"            
        };

        /// <summary>
        /// DALNERIX 适用平板，不包括面单机型 打印机型号名称
        /// </summary>
        internal static readonly string[] DALNERIX_FFSPSupportPrinterList = new string[]
        {
            "FFSPB000","FFSP1000","FFSP1U01","FFSP1U02","FFSP5U01","FFSP6U01"            
        };

        /// <summary>
        /// BRITETO-G 打印机型号名称
        /// </summary>
        internal static readonly string[] BRITETO_GSupportPrinterList = new string[]
        {
            "MPT725","PT723C","KT312"            
        };

        /// <summary>
        /// BRITETO-TP805L 打印机型号名称
        /// </summary>
        internal static readonly string[] BRITETO_TP805LSupportPrinterList = new string[]
        {
            "TP805L"            
        };

        /// <summary>
        /// TALVATO 打印机型号名称
        /// </summary>
        internal static readonly string[] TALVATOSupportPrinterList = new string[]
        {
            "TP800"            
        };

        /// <summary>
        /// 意大利ADPOS 打印机型号名称
        /// </summary>
        internal static readonly string[] RENMEVIKSupportPrinterList = new string[]
        {
            "TM-58L","SPRINT"            
        };

        /// <summary>
        /// DRASARIA 打印机型号名称
        /// </summary>
        internal static readonly string[] DRASARIASupportPrinterList = new string[]
        {
            "12080","12086"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] AlritecSupportPrinterList = new string[]
        {
            "WT-810","WT-820"            
        };

        /// <summary>
        /// MELRAFEN 打印机型号名称
        /// </summary>
        internal static readonly string[] MELRAFENSupportPrinterList = new string[]
        {
            "AK760"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] SYDALIASupportPrinterList = new string[]
        {
            "BP-125"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] BESTSupportPrinterList = new string[]
        {
            "BEST G42D"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] COASTLINESupportPrinterList = new string[]
        {
            "HTP-108K"            
        };

        /// <summary>
        /// TP-44 打印机型号名称
        /// </summary>
        internal static readonly string[] CST106SupportPrinterList = new string[]
        {
            "TP-44"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] CSTSupportPrinterList = new string[]
        {
            "DP-24","DP-34","TP-44"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] PelderixSupportPrinterList = new string[]
        {
            "TP805"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] DeliSupportPrinterList = new string[]
        {
            "DL-886A","DL-886B","DL-820T","DL-888C","DL-888D","DL-888E","DL-888T"            
        };

        /// <summary>
        /// POS机用 打印机型号名称
        /// </summary>
        internal static readonly string[] DeliPOSSupportPrinterList = new string[]
        {
            "DL-581P","DL-581PW","DL-801P"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] DTSupportPrinterList = new string[]
        {
            "DT-230","DT-210"            
        };

        /// <summary>
        /// LORVITEC 打印机型号名称
        /// </summary>
        internal static readonly string[] LorvitecSupportPrinterList = new string[]
        {
            "LORVITEC i9","LORVITEC i7"            
        };

        /// <summary>
        /// LORVITEC L42型 打印机型号名称
        /// </summary>
        internal static readonly string[] LORVITEC_106SupportPrinterList = new string[]
        {
            "LORVITEC L42 PRO"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] FECSupportPrinterList = new string[]
        {
            "TP-6030"            
        };

        /// <summary>
        /// Valrilin 打印机型号名称
        /// </summary>
        internal static readonly string[] ValrilinSupportPrinterList = new string[]
        {
            "MAX 58","MAX80X"            
        };

        /// <summary>
        /// DRANOVAN 打印机型号名称
        /// </summary>
        internal static readonly string[] DranovanSupportPrinterList = new string[]
        {
            "K144HS0"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] HKASupportPrinterList = new string[]
        {
            "HKA57","HKA80"            
        };

        /// <summary>
        /// 51-100mm 打印机型号名称
        /// </summary>
        internal static readonly string[] HSSupportPrinterList = new string[]
        {
            "TP806"            
        };

        /// <summary>
        /// 蓝牙 打印机型号名称
        /// </summary>
        internal static readonly string[] HS_BSupportPrinterList = new string[]
        {
            "PM251","PM271","PM381"            
        };

        /// <summary>
        /// DORSATO 打印机型号名称
        /// </summary>
        internal static readonly string[] DORSATOSupportPrinterList = new string[]
        {
            "JZ-PT250","JZ-PT350"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] KMSupportPrinterList = new string[]
        {
            "KM-100","KM-1100","KM-100S","KM-100HD","KM-108","KM-118","KM-118S","KM-200","KM-200SP","KM-218","KM-218PRE","KM-300BU","KM-300S"            
        };

        /// <summary>
        /// （打印标签） 打印机型号名称
        /// </summary>
        internal static readonly string[] LWSupportPrinterList = new string[]
        {
            "LW-888"            
        };

        /// <summary>
        /// (打印标签、热敏纸一体机) 打印机型号名称
        /// </summary>
        internal static readonly string[] LWQRSupportPrinterList = new string[]
        {
            "LW-888","QR-580"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] MercurySupportPrinterList = new string[]
        {
            "MPRINT G80","MPRINT G80i","MPRINT G58"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] SOLREREXSupportPrinterList = new string[]
        {
            "RP-809"            
        };

        /// <summary>
        /// 目前内部销售的POS80,POS58系列热敏打印机的名称 打印机型号名称
        /// </summary>
        internal static readonly string[] MKTSupportPrinterList = new string[]
        {
            "POS80A","POS80B","POS80BL","POS80C","POS80D","POS80E","POS58A"            
        };

        /// <summary>
        /// 目前外部第三方Oem版型 打印机型号名称
        /// </summary>
        internal static readonly string[] MKTHLPSupportPrinterList = new string[]
        {
            "HLP106A","HLP106B","HLP106D","HLP106E","HLP106S","LPG4","YT102","JT888","G42","G42S","G42D"            
        };

        /// <summary>
        /// 通用型 打印机型号名称
        /// </summary>
        internal static readonly string[] MultipurposeSupportPrinterList = new string[]
        {
            "Multipurpose Printer"            
        };

        /// <summary>
        /// VALVORIA 打印机型号名称
        /// </summary>
        internal static readonly string[] VALVORIASupportPrinterList = new string[]
        {
            "TP85"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] BribetroSupportPrinterList = new string[]
        {
            "KD-100","HLP106E"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] PANACHESupportPrinterList = new string[]
        {
            "VT400"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] PATSupportPrinterList = new string[]
        {
            "PAT-120"            
        };

        /// <summary>
        /// NORSARIO 打印机型号名称
        /// </summary>
        internal static readonly string[] NORSARIOSupportPrinterList = new string[]
        {
            "NORSARIO"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] PPOSSupportPrinterList = new string[]
        {
            "STEP-5","STEP-5e"            
        };

        /// <summary>
        /// VALMEREX 打印机型号名称
        /// </summary>
        internal static readonly string[] VALMEREXSupportPrinterList = new string[]
        {
            "TP805"            
        };

        /// <summary>
        /// PRTPRT 打印机型号名称
        /// </summary>
        internal static readonly string[] PRTPRTSupportPrinterList = new string[]
        {
            "KT312"            
        };

        /// <summary>
        /// PRINTER 打印机型号名称
        /// </summary>
        internal static readonly string[] PRINTERSupportPrinterList = new string[]
        {
            "HLP106S-UE","HLP106S-PBU"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] QRSupportPrinterList = new string[]
        {
            "QR-580"            
        };

        /// <summary>
        /// 原作参考型号 打印机型号名称
        /// </summary>
        internal static readonly string[] ReferencePrinterList = new string[]
        {
            "TM-T88IV","TM-T88V","EasyCoder PX4i"            
        };

        /// <summary>
        /// QUADATEC 打印机型号名称
        /// </summary>
        internal static readonly string[] QUADATECSupportPrinterList = new string[]
        {
            "TP806"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] SATSupportPrinterList = new string[]
        {
            "SATMR2"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] SMSupportPrinterList = new string[]
        {
            "LTP04347","PT483CB1"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] SPSupportPrinterList = new string[]
        {
            "SP2430"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] StarSupportPrinterList = new string[]
        {
            "SM-L200","SM-L300","SM-L204"            
        };

        /// <summary>
        /// SOLTAZA 打印机型号名称
        /// </summary>
        internal static readonly string[] SOLTAZASupportPrinterList = new string[]
        {
            "WTP-800"            
        };

        /// <summary>
        /// SMP系列, 另外支持SMP-L258、SMP-L380 打印机型号名称
        /// </summary>
        internal static readonly string[] MeltatecSupportPrinterList = new string[]
        {
            "SMP-R381","SMP-R385","SMP-R386","SMP-M240","SMP-M240L","SMP-M250","SMP-L258","SMP-L380"            
        };

        /// <summary>
        /// Bradato 打印机型号名称
        /// </summary>
        internal static readonly string[] BradatoSupportPrinterList = new string[]
        {
            "ELP-168ES","ELP-108ES","ELP-188SS","ELP-M601"            
        };

        /// <summary>
        /// PRT官方工具PRTLAB 打印机型号名称
        /// </summary>
        internal static readonly string[] TP80X_TOOLSupportPrinterList = new string[]
        {
            "TP801","TP805","TP806","HTP80A","HTP80B","POS80A","POS80B","POS80C","POS58A","DT-210","DT-230","WT-810","WT-820","SMP-R381","SMP-R385","SMP-R386","MAX80I","MAX80II","MAX80III","TM-80","TM-90","POS-801","POS-805","SGPR-300","PR-7100","PR-7110","P80-A","MPRINT G80","HKA80"            
        };

        /// <summary>
        /// LORRIRIO 打印机型号名称
        /// </summary>
        internal static readonly string[] Lorririo_TSupportPrinterList = new string[]
        {
            "UNTP18"            
        };

        /// <summary>
        /// 极限测试专用 打印机型号名称
        /// </summary>
        internal static readonly string[] UtmostTestSupportPrinterList = new string[]
        {
            "TP801","TP805","TP806"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] VLSupportPrinterList = new string[]
        {
            "RIPACPRINT"            
        };

        /// <summary>
        /// 打印机型号名称
        /// </summary>
        internal static readonly string[] ZALREVOSupportPrinterList = new string[]
        {
            "Q56C"            
        };

        /// <summary>
        /// 竖屏 热敏打印机 打印机型号名称
        /// </summary>
        internal static readonly string[] GarlaLinSupportPrinterList = new string[]
        {
            "DK888","DK888Pro","DK800","DK800Pro","SK888","SK888Plus","SK800","S2","京麦S2"            
        };

        /// <summary>
        /// LORROZA 打印机型号名称
        /// </summary>
        internal static readonly string[] LORROZASupportPrinterList = new string[]
        {
            "LORROZA 310D"            
        };

        /// <summary>
        /// 演示程序用支持打印机列表
        /// </summary>
        private static string[] DemoSupportPrinterList = null;

        /// <summary>
        /// 获取当前供应商支持的打印机型号列表
        /// </summary>
        internal static string[] SupportPrinterList
        {
            // Nothing is cached between reads except the DEBUG array. Each get re-evaluates the
            // switch against the current value of company, so assigning Standard.company before
            // calling PrinterUtility.GetSupportPrinterList is what selects the list.
            get
            {
                // The explicit cases return the field itself, not a copy, so every caller shares
                // one array, and a write to one of its elements would appear in all later reads.
                // The lists overlap freely, so one model name can be supported under several
                // settings.
                switch (Standard.company)
                {
                    //获取PRT支持的打印机型号
                    case OemCompany.WELTANEX:
                        // Two entries, both also in the 29-entry list returned for TP80X_TOOL; the
                        // list field's name differs from the case label, so go by this mapping and
                        // not by the names.
                        return DTSupportPrinterList;
                    case OemCompany.Alritec:
                        // Two entries, both also present in the TP80X_TOOL list.
                        return AlritecSupportPrinterList;
                    case OemCompany.LORROZA:
                        // One entry, found in no other list; this array is one of the 28 merged in
                        // the DEBUG case.
                        return LORROZASupportPrinterList;
                    case OemCompany.MKT:
                        // Seven entries; the last also appears in the 75-entry default list, so
                        // that model is offered both here and through the default branch.
                        return MKTSupportPrinterList;
                    case OemCompany.Lorvitec:
                        // Two entries, also merged into the DEBUG array.
                        return LorvitecSupportPrinterList;
                    case OemCompany.Meltatec:
                        // Eight entries; the first three also appear in the TP80X_TOOL list.
                        return MeltatecSupportPrinterList;
                    case OemCompany.STAR:
                        // Three entries, merged into DEBUG just before the eleven-entry list that
                        // is copied last.
                        return StarSupportPrinterList;
                    case OemCompany.Mercury:
                        // Three entries; only the first also appears in the TP80X_TOOL list, and
                        // this array is not part of the DEBUG merge.
                        return MercurySupportPrinterList;
                    case OemCompany.PANACHE:
                        // One entry that appears in no other list; not part of the DEBUG merge.
                        return PANACHESupportPrinterList;
                    case OemCompany.Valrilin:
                        // Two entries, also merged into the DEBUG array.
                        return ValrilinSupportPrinterList;
                    case OemCompany.KM:
                        // Thirteen entries, the third largest list after the default list (75) and
                        // the TP80X_TOOL list (29).
                        return KMSupportPrinterList;
                    case OemCompany.LW:
                        // One entry, which is also the first entry of the LWQR list.
                        return LWSupportPrinterList;
                    case OemCompany.QR:
                        // One entry, which is also the second entry of the LWQR list.
                        return QRSupportPrinterList;
                    case OemCompany.LWQR:
                        // Two entries: the LW list's entry followed by the QR list's entry, so
                        // this setting offers the union of those two settings.
                        return LWQRSupportPrinterList;
                    case OemCompany.CST:
                        // Three entries; the third is the single entry of the CST106 list.
                        return CSTSupportPrinterList;
                    case OemCompany.CST106:
                        // One entry, repeated as the third entry of the CST list.
                        return CST106SupportPrinterList;
                    case OemCompany.DALNERIX_LPQ:
                        // Three entries, each of which is also in the 75-entry default list.
                        return DALNERIX_LPQSupportPrinterList;
                    case OemCompany.DALNERIX_FFSP:
                        // Six entries, none of which appear in any other list here; not part of
                        // the DEBUG merge.
                        return DALNERIX_FFSPSupportPrinterList;
                    case OemCompany.MKT_HLP:
                        // Eleven entries, eight of which are also in the default list. Because the
                        // DEBUG merge appends this list last, those eight models appear there at
                        // least twice.
                        return MKTHLPSupportPrinterList;
                    case OemCompany.SP:
                        // One entry that appears in no other list.
                        return SPSupportPrinterList;
                    case OemCompany.VL:
                        // One entry, merged into DEBUG right after the default list and the
                        // two-entry list.
                        return VLSupportPrinterList;
                    case OemCompany.PAT:
                        // One entry that appears in no other list; not part of the DEBUG merge.
                        return PATSupportPrinterList;
                    case OemCompany.SM:
                        // Two entries, merged into the DEBUG array.
                        return SMSupportPrinterList;
                    case OemCompany.HKA:
                        // Two entries; the second also appears in the TP80X_TOOL list.
                        return HKASupportPrinterList;
                    case OemCompany.PPOS:
                        // Two entries, merged into the DEBUG array.
                        return PPOSSupportPrinterList;
                    case OemCompany.Pelderix:
                        // One entry, identical to the list returned four cases further down and
                        // also present in the default and TP80X_TOOL lists.
                        return PelderixSupportPrinterList;
                    case OemCompany.HS:
                        // One entry; the same model name is also in the default, TP80X_TOOL and UT
                        // lists, and it is the only entry of a later single-entry list.
                        return HSSupportPrinterList;
                    case OemCompany.HS_B:
                        // Three entries that appear in no other list.
                        return HS_BSupportPrinterList;
                    case OemCompany.TY:
                        // The TY setting maps to MultipurposeSupportPrinterList, whose single
                        // entry is not part of the DEBUG merge.
                        return MultipurposeSupportPrinterList;
                    case OemCompany.VALMEREX:
                        // One entry, identical to the list returned four cases above.
                        return VALMEREXSupportPrinterList;
                    case OemCompany.TP80X_TOOL:
                        // Twenty-nine entries that overlap several other lists, including all of
                        // the UT list, both entries of the first case's list and the first three
                        // of the eight-entry list; not part of the DEBUG merge.
                        return TP80X_TOOLSupportPrinterList;
                    case OemCompany.UT:
                        // The UT setting maps to UtmostTestSupportPrinterList; its three entries
                        // are the first three of the TP80X_TOOL list, and each is also in the
                        // default list.
                        return UtmostTestSupportPrinterList;
                    case OemCompany.Bradato:
                        // Four entries, merged into the DEBUG array.
                        return BradatoSupportPrinterList;
                    case OemCompany.COASTLINE:
                        // One entry that appears in no other list.
                        return COASTLINESupportPrinterList;
                    case OemCompany.NORSARIO:
                        // One entry that appears in no other list; not part of the DEBUG merge.
                        return NORSARIOSupportPrinterList;
                    case OemCompany.MELRAFEN:
                        // One entry, merged into DEBUG.
                        return MELRAFENSupportPrinterList;
                    case OemCompany.TALVATO:
                        // One entry, merged into DEBUG.
                        return TALVATOSupportPrinterList;
                    case OemCompany.RENMEVIK:
                        // Two entries that appear in no other list; not part of the DEBUG merge.
                        return RENMEVIKSupportPrinterList;
                    case OemCompany.VALVORIA:
                        // One entry that appears in no other list; not part of the DEBUG merge.
                        return VALVORIASupportPrinterList;
                    case OemCompany.DORSATO:
                        // Two entries that appear in no other list; not part of the DEBUG merge.
                        return DORSATOSupportPrinterList;
                    case OemCompany.ZALREVO:
                        // One entry, merged into DEBUG.
                        return ZALREVOSupportPrinterList;
                    case OemCompany.Deli:
                        // Seven entries, merged into DEBUG.
                        return DeliSupportPrinterList;
                    case OemCompany.DeliPOS:
                        // Three entries, merged into DEBUG right after the seven-entry list above.
                        return DeliPOSSupportPrinterList;
                    case OemCompany.GarlaLin:
                        // Nine entries, the largest list in the DEBUG merge after the default list
                        // and the 13- and 11-entry lists.
                        return GarlaLinSupportPrinterList;
                    case OemCompany.DRASARIA:
                        // Two entries, merged into DEBUG.
                        return DRASARIASupportPrinterList;
                    case OemCompany.Dranovan:
                        // One entry, merged into DEBUG.
                        return DranovanSupportPrinterList;
                    case OemCompany.PRTPRT:
                        // One entry, which is also the last entry of the three-entry list returned
                        // six cases further down.
                        return PRTPRTSupportPrinterList;
                    case OemCompany.Bribetro:
                        // Two entries; the second is also in the default list and the eleven-entry
                        // list, so it appears three times in the DEBUG array.
                        return BribetroSupportPrinterList;
                    case OemCompany.BEST:
                        // One entry that appears in no other list; not part of the DEBUG merge.
                        return BESTSupportPrinterList;
                    case OemCompany.LORVITEC_106:
                        // One entry, merged into DEBUG.
                        return LORVITEC_106SupportPrinterList;
                    case OemCompany.Lorririo_T:
                        // One entry, merged into DEBUG.
                        return Lorririo_TSupportPrinterList;
                    case OemCompany.QUADATEC:
                        // One entry, with the same model name as the HS list.
                        return QUADATECSupportPrinterList;
                    case OemCompany.BRITETO_G:
                        // Three entries; the second is also in the default list, and the third is
                        // the whole of the list returned six cases above.
                        return BRITETO_GSupportPrinterList;
                    case OemCompany.BRITETO_TP805L:
                        // One entry, which is also in the default list.
                        return BRITETO_TP805LSupportPrinterList;
                    case OemCompany.FEC:
                        // One entry that appears in no other list; not part of the DEBUG merge.
                        return FECSupportPrinterList;
                    case OemCompany.SAT:
                        // One entry, returned only through this case.
                        return SATSupportPrinterList;
                    case OemCompany.SOLREREX:
                        // One entry, returned only through this case.
                        return SOLREREXSupportPrinterList;
                    case OemCompany.SOLTAZA:
                        // One entry that appears in no other list.
                        return SOLTAZASupportPrinterList;
                    case OemCompany.SYDALIA:
                        // One entry, returned only here and not part of the DEBUG merge.
                        return SYDALIASupportPrinterList;
                    case OemCompany.PRINTER:
                        // Two entries, both also in the default list, so this setting offers a
                        // subset of what the default branch returns.
                        return PRINTERSupportPrinterList;
                    //演示程序中显示PRT支持的所有打印机型号
                    case OemCompany.DEBUG:
                        // Sums the lengths of the 28 arrays merged below. With the lists as
                        // declared the total is 164: 75 from the default list, then 13, 11, 9, 8
                        // and 7 from the next largest, and the rest from small lists. Each array
                        // added here needs a matching copy loop and the reverse, or the result
                        // keeps null slots or a copy runs past its end with
                        // IndexOutOfRangeException.
                        int count = 
                            ReferencePrinterList.Length
                            + BRITETOSupportPrinterList.Length
                            + DTSupportPrinterList.Length
                            + VLSupportPrinterList.Length
                            + SMSupportPrinterList.Length
                            + LORROZASupportPrinterList.Length
                            + ValrilinSupportPrinterList.Length
                            + LorvitecSupportPrinterList.Length
                            + HKASupportPrinterList.Length
                            + KMSupportPrinterList.Length
                            + MeltatecSupportPrinterList.Length
                            + PPOSSupportPrinterList.Length
                            + DeliSupportPrinterList.Length
                            + DeliPOSSupportPrinterList.Length
                            + LORVITEC_106SupportPrinterList.Length
                            + ZALREVOSupportPrinterList.Length
                            + GarlaLinSupportPrinterList.Length
                            + DRASARIASupportPrinterList.Length
                            + DranovanSupportPrinterList.Length
                            + BradatoSupportPrinterList.Length
                            + MELRAFENSupportPrinterList.Length
                            + TALVATOSupportPrinterList.Length
                            + BribetroSupportPrinterList.Length
                            + Lorririo_TSupportPrinterList.Length
                            + QUADATECSupportPrinterList.Length
                            + MKTHLPSupportPrinterList.Length
                            + BRITETO_GSupportPrinterList.Length
                            + StarSupportPrinterList.Length;
                        // A fresh array is allocated on each read and stored in the static field,
                        // replacing the previous one; a caller that kept an earlier result still
                        // holds its own array. No names are deduplicated, so a model present in
                        // several lists appears once per list.
                        DemoSupportPrinterList = new string[count];
                        // n is the next free slot, running from 0 to 164. Each loop appends one
                        // list after the last, so the copy order, not the summing order, fixes the
                        // display order.
                        int n = 0;
                        // The default list goes first, filling positions 0 to 74.
                        for (int j = 0; j < BRITETOSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = BRITETOSupportPrinterList[j];
                        }
                        // Fills positions 75 and 76.
                        for (int j = 0; j < DTSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = DTSupportPrinterList[j];
                        }
                        // Fills position 77.
                        for (int j = 0; j < VLSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = VLSupportPrinterList[j];
                        }
                        // Fills positions 78 and 79.
                        for (int j = 0; j < SMSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = SMSupportPrinterList[j];
                        }
                        // Fills positions 80 and 81.
                        for (int j = 0; j < ValrilinSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = ValrilinSupportPrinterList[j];
                        }
                        // Fills position 82.
                        for (int j = 0; j < LORROZASupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = LORROZASupportPrinterList[j];
                        }
                        // The reference list is copied seventh, at positions 83 to 85, even though
                        // it is summed first.
                        for (int j = 0; j < ReferencePrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = ReferencePrinterList[j];
                        }
                        // Fills positions 86 and 87.
                        for (int j = 0; j < LorvitecSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = LorvitecSupportPrinterList[j];
                        }
                        // Fills positions 88 and 89.
                        for (int j = 0; j < HKASupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = HKASupportPrinterList[j];
                        }
                        // Fills positions 90 to 102.
                        for (int j = 0; j < KMSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = KMSupportPrinterList[j];
                        }
                        // Fills positions 103 to 110.
                        for (int j = 0; j < MeltatecSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = MeltatecSupportPrinterList[j];
                        }
                        // Fills positions 111 and 112.
                        for (int j = 0; j < PPOSSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = PPOSSupportPrinterList[j];
                        }
                        // Fills positions 113 to 119.
                        for (int j = 0; j < DeliSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = DeliSupportPrinterList[j];
                        }
                        // Fills positions 120 to 122.
                        for (int j = 0; j < DeliPOSSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = DeliPOSSupportPrinterList[j];
                        }
                        // Fills position 123.
                        for (int j = 0; j < LORVITEC_106SupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = LORVITEC_106SupportPrinterList[j];
                        }
                        // Fills position 124.
                        for (int j = 0; j < ZALREVOSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = ZALREVOSupportPrinterList[j];
                        }
                        // Fills positions 125 to 133.
                        for (int j = 0; j < GarlaLinSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = GarlaLinSupportPrinterList[j];
                        }
                        // Fills positions 134 and 135.
                        for (int j = 0; j < DRASARIASupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = DRASARIASupportPrinterList[j];
                        }
                        // Fills position 136.
                        for (int j = 0; j < DranovanSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = DranovanSupportPrinterList[j];
                        }
                        // Fills positions 137 to 140.
                        for (int j = 0; j < BradatoSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = BradatoSupportPrinterList[j];
                        }
                        // Fills position 141.
                        for (int j = 0; j < MELRAFENSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = MELRAFENSupportPrinterList[j];
                        }
                        // Fills position 142.
                        for (int j = 0; j < TALVATOSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = TALVATOSupportPrinterList[j];
                        }
                        // Fills positions 143 and 144.
                        for (int j = 0; j < BribetroSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = BribetroSupportPrinterList[j];
                        }
                        // Fills position 145.
                        for (int j = 0; j < Lorririo_TSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = Lorririo_TSupportPrinterList[j];
                        }
                        // Fills position 146.
                        for (int j = 0; j < QUADATECSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = QUADATECSupportPrinterList[j];
                        }
                        // Fills positions 147 to 149, although in the sum this list comes after
                        // the eleven-entry one.
                        for (int j = 0; j < BRITETO_GSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = BRITETO_GSupportPrinterList[j];
                        }
                        // Fills positions 150 to 152.
                        for (int j = 0; j < StarSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = StarSupportPrinterList[j];
                        }
                        // Copied last, filling positions 153 to 163, so n ends at 164 and equals
                        // count.
                        for (int j = 0; j < MKTHLPSupportPrinterList.Length; j++)
                        {
                            DemoSupportPrinterList[n++] = MKTHLPSupportPrinterList[j];
                        }
                        // n equals count at this point. If the sum and the loops disagreed,
                        // trailing null slots would make ComboBox.Items.Add in
                        // PrinterUtility.SetPrinterList throw ArgumentNullException.
                        return DemoSupportPrinterList;
                    default:
                        // Reached for the initial setting OemCompany.BRITETO, which has no case of
                        // its own, and for any other value not listed above. This 75-entry list
                        // holds one name twice, at positions 40 and 69, so a ComboBox filled from
                        // it shows that name twice.
                        return BRITETOSupportPrinterList;
                }
            }
        }

        /// <summary>
        /// 创建未指定型号的打印机对象
        /// </summary>
        public Standard()
            : base("")
        {
        }

        /// <summary>
        /// 创建指定型号的打印机对象
        /// </summary>
        /// <param name="strModelName">打印机型号</param>
        public Standard(string strModelName)
            : base(strModelName)
        {
        }
    }
}
