/*
 * Declares the dispatch interface that KImgpClass implements, with each member listed by DispId.
 * Getters are grouped first and setters after them, and a setter reuses its getter's DispId, so
 * the same DispId serves as a property get in one place and a property put in the other. Every
 * getter takes a short index to pick the item. Bar code values are short, and the deshade and line
 * values are float.
 */
namespace KimgpLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceType 2 is InterfaceIsIDispatch, so calls go through IDispatch by DispId, not by
    /// their order in the interface.
    /// </summary>
    [ComImport, TypeLibType((short)0x1010), Guid("CD28C461-6068-11CF-AF24-00AA00442B3C"), InterfaceType((short)2)]
    public interface _DKImgp
    {
        /// <summary>
        /// Uses the same -552 DispId as KImgpClass.AboutBox. It takes no arguments and returns
        /// nothing.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();
        /// <summary>
        /// 99 through 101 are the bar code getters, written in decimal here and in hex from 0x65
        /// on, so 0x65 is 101.
        /// </summary>
        [DispId(99)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short get_PEBarCodeTop(short index);
        [DispId(100)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short get_PEBarCodeLeft(short index);
        [DispId(0x65)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short get_PEBarCodeType(short index);
        /// <summary>
        /// 0x67 through 0x6b, decimal 103 to 107, are the float deshade getters. No member of this
        /// interface uses 102.
        /// </summary>
        [DispId(0x67)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEDeshadeTop(short index);
        [DispId(0x68)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEDeshadeLeft(short index);
        [DispId(0x69)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEDeshadeHeight(short index);
        [DispId(0x6a)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEDeshadeWidth(short index);
        [DispId(0x6b)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEDeshadeSize(short index);
        /// <summary>
        /// 0x6d to 0x70 (109 to 112) are horizontal line values, and 0x72 to 0x75 (114 to 117) are
        /// vertical ones. Neither 108 nor 113 is declared here.
        /// </summary>
        [DispId(0x6d)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEHorzLineXCoord(short index);
        [DispId(110)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEHorzLineYCoord(short index);
        [DispId(0x6f)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEHorzLineLength(short index);
        [DispId(0x70)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEHorzLineThickness(short index);
        [DispId(0x72)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEVertLineXCoord(short index);
        [DispId(0x73)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEVertLineYCoord(short index);
        [DispId(0x74)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEVertLineLength(short index);
        [DispId(0x75)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float get_PEVertLineThickness(short index);
        /// <summary>
        /// The setters start here. Each one repeats its getter's DispId and adds p1 as the value to
        /// store at index.
        /// </summary>
        [DispId(99)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEBarCodeTop(short index, short p1);
        [DispId(100)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEBarCodeLeft(short index, short p1);
        [DispId(0x65)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEBarCodeType(short index, short p1);
        /// <summary>
        /// The float setters match the float getters one for one, so a value read and then written
        /// back keeps its type.
        /// </summary>
        [DispId(0x67)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEDeshadeTop(short index, float p1);
        [DispId(0x68)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEDeshadeLeft(short index, float p1);
        [DispId(0x69)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEDeshadeHeight(short index, float p1);
        [DispId(0x6a)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEDeshadeWidth(short index, float p1);
        [DispId(0x6b)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEDeshadeSize(short index, float p1);
        [DispId(0x6d)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEHorzLineXCoord(short index, float p1);
        [DispId(110)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEHorzLineYCoord(short index, float p1);
        [DispId(0x6f)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEHorzLineLength(short index, float p1);
        [DispId(0x70)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEHorzLineThickness(short index, float p1);
        [DispId(0x72)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEVertLineXCoord(short index, float p1);
        [DispId(0x73)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEVertLineYCoord(short index, float p1);
        [DispId(0x74)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEVertLineLength(short index, float p1);
        /// <summary>
        /// This is the last setter, paired with get_PEVertLineThickness on DispId 0x75, which is
        /// 117.
        /// </summary>
        [DispId(0x75)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void set_PEVertLineThickness(short index, float p1);
    }
}
