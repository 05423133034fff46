/*
 * Shared definitions for the communication layer: a callback type that carries a serial port name,
 * the outcome of waiting for a device reply, and the kinds of link a device can use.
 */
using DraraDor.Utils.Mvvm;
using System.Drawing.Design;
using System.Net.Sockets;

namespace DraraDor.Models.Comm
{
    public delegate void SerialPortChangeEvent(string portName);

    public enum AckType
    {
        TimeOut,
        Success,
        Failure,
        Empty//无应答
    }

    //通讯类型
    public enum CommType
    {
        /// <summary>
        /// Values follow declaration order starting at 0, so adding or moving a member changes the
        /// number of every member after it.
        /// </summary>
        RS232,
        USB虚拟串口,
        TCP客户端,
        TCP服务端,
        Udp,
        串口调试模式,
        键盘调试模式,
        UART串口,
        虚拟串口输出,
        USB键盘,
        USB键盘_UNICODE,
        USB键盘_CJK,
        UVC,
        _,

        USB键盘和UART串口,//USB Keyboard + UART
        USB键盘_UNICODE和UART串口,//USB Keyboard (UNICODE) + UART

        USB_Virtual_Serial_Port,
        UART_Serial_Port,
        USB_Keyboard,
        USB_Keyboard_UNICODE,
        USB_Keyboard_CJK,
        USB_Keyboard_And_UART,
        USB_Keyboard_UNICODE_And_UART,

        //扫描串口设备时按输出通道区分, 中文名和英文名随界面语言选用
        串口,
        SERIALPORT,
        Camera,
        USBKEYBOARD,
        HID,
        USBHID,
        USB虚拟Com,
        USBVIRTUALSERIALPORT,
        HUB透传,
        HUBTRANSMISSION,
        UARTHID透传,
        UARTHIDTRANSMISSION
    }
}
