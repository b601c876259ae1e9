/*
 * Wire types of a host control, numbered 0 to 6 in declaration order; the last four names are
 * aliases with the values of NumVal, StrVal, Token and BinVal.
 */
namespace Shared.Enumerations
{
    #region Using Directives

    using System.Runtime.Serialization;

    #endregion

    [DataContract]
    public enum PMControlType : byte
    {
        [EnumMember]
        NotDefined,
        [EnumMember]
        NumVal,
        [EnumMember]
        Button,
        [EnumMember]
        LED,
        [EnumMember]
        StrVal,
        [EnumMember]
        Token,
        [EnumMember]
        BinVal,

        /// <summary>
        /// The names PMID uses for the same wire types.
        /// </summary>
        Numeric = NumVal,
        String = StrVal,
        PreparedMessage = Token,
        LicenseInfo = BinVal
    }
}
