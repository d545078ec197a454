/*
 * Numbers the printer operations a caller can request, from 0 to 50, with each value used once and
 * none skipped. Values are given explicitly, so reordering the members leaves their numbers
 * unchanged.
 */
namespace BRITETO.Printer
{
    public enum Command
    {
        FONT_PREPARE_DOWNLOAD = 0,
        IMAGE_QUERY_IMAGES = 1,
        IMAGE_DELETE_ALL = 2,
        IMAGE_DELETE_ONE = 3,
        IMAGE_QUERY_SPACE = 4,
        SET_ID_SN = 5,
        SET_ID = 6,
        SET_SN = 7,
        GET_ID = 8,
        GET_SN = 9,
        GET_DEVICE_ID = 10,
        PRINT_ID = 11,
        PRINT_SN = 12,
        GET_FACTORY_INFO = 13,
        GET_PRINTER_NAME = 14,
        SET_FACTORY_INFO = 15,
        SET_PRINTER_NAME = 16,
        GET_MAC = 17,
        SET_MAC = 18,
        /// <summary>
        /// Members 19 to 28 repeat the set, get and print operations for ID, SN, factory info and
        /// printer name (6 to 16) in a _TSC form. The offset is not constant: SET_ID 6 pairs with
        /// 19, but PRINT_ID 11 pairs with 23, because GET_DEVICE_ID 10 has no _TSC counterpart.
        /// </summary>
        SET_ID_TSC = 19,
        SET_SN_TSC = 20,
        GET_ID_TSC = 21,
        GET_SN_TSC = 22,
        PRINT_ID_TSC = 23,
        PRINT_SN_TSC = 24,
        GET_FACTORY_INFO_TSC = 25,
        GET_PRINTER_NAME_TSC = 26,
        SET_FACTORY_INFO_TSC = 27,
        SET_PRINTER_NAME_TSC = 28,
        GET_AD = 29, //获取AD值
        GET_ADF = 30, //获取AD最小密度
        SET_ADF = 31, //设置AD最小密度
        SET_OPENPT_US = 32, //切纸
        SET_OPENPT_CH = 33, //退纸
        GET_HARDWARE_SETTING = 34, //读取打印机硬件设定
        SET_HARDWARE_SETTING = 35, //设置打印机硬件设定
        PRINTER_STATUS = 36, //获取打印机状态
        PRINTER_OFFLINE_STATUS = 37, //获取打印机离线原因
        PRINTER_ERROR_STATUS = 38, //获取打印机错误原因
        GET_PRINTER_PAPER_STATUS = 39, //获取打印机纸张状态
        GET_HARDWARE_DIP = 40,    //从打印头获取DIP功能值
        GET_DIP = 41, //获取DIP功能值
        SET_DIP = 42, //设置DIP功能值
        GET_INTERFACE_BOARD = 43,//获取扩展板信息
        SET_OPEN_CUTTED_SOUNDING = 44,//开启切刀运行音
        SET_CLOSE_COUTTED_SOUNDING = 45, //关闭切刀运行音
        SET_PPTIIA_BAUDRATE = 46,//设置PPT-II A COM口波特率
        SET_PPTIIA_PIN_DENSITY = 47,//设置PPT-II A PIN点打印浓度
        ALGINMENT_ESC = 48,//ESC字符串对齐类型编辑
        ALGINMENT_STAR = 49,//STAR字符串对齐类型编辑
        GET_HEAD_LENGTH=50//从打印头获取纸张打印宽度值（单位：像素）
    }
}
