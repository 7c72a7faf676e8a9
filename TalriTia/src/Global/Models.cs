/*
 * Plain data shapes for a login and authorization exchange. The request carries credentials plus a
 * DeviceInfo, and the response pairs a Header with a body of store, auth, option and database
 * records. Every type holds only auto-properties with empty constructors, so numbers start at
 * zero, bools at false, and strings, lists and nested objects at null until a serializer or caller
 * sets them. DatabaseInfo and ObjectStorageConfig offer a shallow Copy and a deeper Clone.
 * PerfmonConfig lets callers read and write its properties by name through reflection.
 */
using System;
using System.Collections.Generic;

namespace TalriTia.Global
{

    /// <summary>
    /// Internal and empty: it holds no state and its constructor does nothing.
    /// </summary>
    class Models
    {       
        public Models()
        {

        }
    }


    /// <summary>
    /// Holds data only; when a field is absent from input, ResultCode and the three int counters
    /// stay 0 and IsSuccessful stays false.
    /// </summary>
    public class Header
    {       
        public bool IsSuccessful { get; set; }
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; }
        public int totalCount { get; set; }
        public int pageNum { get; set; }
        public int pageSize { get; set; }

        public Header()
        {
        }
    }

    public class UserLoginRequest
    {
        public string ID { get; set; }
        public string PW { get; set; }

        public UserLoginRequest()
        {
        }
    }

    public class AuthRequest
    {
        public string ID { get; set; }
        public string PW { get; set; }

        /// <summary>
        /// Nested object that stays null unless the caller assigns one.
        /// </summary>
        public TalriTia.Global.DeviceInfo KioskInfo { get; set; }

        public AuthRequest()
        {
        }
    }

    public class AuthResponse
    {
        public Header header { get; set; }
        /// <summary>
        /// Its type is AuthRequestBody, so response data is reached through that class's four
        /// nested records, each of which may be null.
        /// </summary>
        public AuthRequestBody body { get; set; }

        public AuthResponse()
        {
        }
    }

    public class AuthRequestBody
    {
        public StoreInfo StoreInfo { get; set; }
        public AuthInfo AuthInfo { get; set; }
        public StoreEtcOption StoreEtcOption { get; set; }
        public DatabaseInfo DatabaseInfo { get; set; }


        public AuthRequestBody()
        {
        }

    }

    public class AuthInfo
    {
        public string SerialNo { get; set; }
        public string SubSerialNo { get; set; }

        public string ExternalIp_origin { get; set; }
        public string InternalIp_origin { get; set; }
        public string MacAddress_origin { get; set; }

        public string ExternalIp { get; set; }
        public string InternalIp { get; set; }
        public string MacAddress { get; set; }

        public string AuthErrorCode { get; set; }
        public string AuthErrorMessage { get; set; }
        public string IsMainDb { get; set; }
        public int SeqNumber { get; set; }

        /// <summary>
        /// Each MstList holds a Code and its own list of DtlList children, forming a two-level code
        /// tree; both lists stay null, not empty, unless set, so check for null before iterating.
        /// </summary>
        public List<MstList> MainConfigs { get; set; }
        public List<MstList> SubConfigs { get; set; }

        public AuthInfo()
        {
        }

    }

    public class MstList
    {
        public long Code { get; set; }
        public List<DtlList> Dtls { get; set; }

        public MstList() { }
    }

    public class DtlList
    {
        public long Code { get; set; }
        public DtlList() {  }
    }

    public class StoreInfo
    {
        public string StoreIdx { get; set; }
        public string StoreName { get; set; }
        public string StoreType { get; set; }
        public string StoreZipCode { get; set; }  // 우편번호는 [000-000] 형태로 전달
        public string StoreAddr1 { get; set; }
        public string StoreAddr2 { get; set; }
        public string StoreTel { get; set; }
        public string SaupNo { get; set; }
        public string BossName { get; set; }
        public string BossHp { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string UseYn { get; set; }

        public StoreInfo()
        {
        }
    }

    public class StoreEtcOption
    {
        public string StoreCardVanType { get; set; }
        public string StoreCardVanTID { get; set; }
        public string StoreCardVanSerial { get; set; }
        /// <summary>
        /// IsLocalSessionCheck and IsSPCheck are ints, not bools, so callers compare them against
        /// numbers; each pairs with a TermSec and a MaxCnt value.
        /// </summary>
        public int IsLocalSessionCheck { get; set; }
        public int LocalSessionTermSec { get; set; }      // 반복 체크 주기
        public int LocalSessionMaxCnt { get; set; }       // 반복 체크 횟수 
        public int IsSPCheck { get; set; }
        public int LocalSPTermSec { get; set; }
        public int LocalSPMaxCnt { get; set; }

        public StoreEtcOption()
        {
        }
    }

    public class DatabaseInfo : ICloneable
    {
        public string DbName { get; set; }
        public string ExternalIp { get; set; }
        public string ExternalPort { get; set; }
        public string InternalIp { get; set; }
        public string InternalPort { get; set; }
        public string MacAddress { get; set; }
        public ObjectStorageConfig ObjectStorageConfig { get; set; }

        /// <summary>
        /// Shallow copy: the result shares the same ObjectStorageConfig instance, so changing a
        /// setting through either object shows in both, while the string fields are immutable and
        /// need no copying.
        /// </summary>
        public object Copy()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Gives the copy its own ObjectStorageConfig by calling that object's Clone.
        /// ObjectStorageConfig must be non-null here, because Clone is called on it without a check
        /// and a null throws NullReferenceException.
        /// </summary>
        public object Clone()
        {
            return new DatabaseInfo
            {
                DbName = this.DbName,
                ExternalIp = this.ExternalIp,
                ExternalPort = this.ExternalPort,
                InternalIp = this.InternalIp,
                InternalPort = this.InternalPort,
                MacAddress = this.MacAddress,
                ObjectStorageConfig = (ObjectStorageConfig)this.ObjectStorageConfig.Clone()
            };
        }
    }

    /// <summary>
    /// LocalSystemDate is a plain string, so its format is decided by whoever fills it, not by this
    /// class.
    /// </summary>
    public class DeviceInfo
    {
        public string LocalSystemDate { get; set; }
        public string SerialNo { get; set; }
        public string SubSerialNo { get; set; }
        public string ExternalIp { get; set; }
        public string InternalIp { get; set; }
        public string MacAddress { get; set; }
        public string HostName { get; set; }

        public DeviceInfo()
        {
        }
    }


    public class ObjectStorageConfig : ICloneable
    {
        public string UseObjectStorageBackup { get; set; }
        public string UseSSLObjectStorage { get; set; }
        public string ObjectEndPoint { get; set; }
        public string ObjectAccessKey { get; set; }     // .User (AWS IAM User Name)
        public string ObjectSecretKey { get; set; }     // .AccessKey (AWS IAM User AccessKey ID)
        public string ObjectTargetCountMax { get; set; }
        public string ObjectTryCountMax { get; set; }
        public string ObjectDeleteDay { get; set; }
        public string ObjectPermanentCount { get; set; }
        public string ObjectStorageBucketType { get; set; }
        public string ObjectStorageBucketName { get; set; }     // AWS S3 에 미리 생성되어 있어야 함
        public string ObjectStorageBucketPreFix { get; set; }   // A/B 매장 : A or B; 
        public string ObjectStorageUploadTimeStart { get; set; }
        public string ObjectStorageUploadTimeEnd { get; set; }
        public string ObjectStorageUploadTargetFileType { get; set; }
        public string ObjectStorageDeleteType { get; set; } //"ALONE" or "GROUP"

        /// <summary>
        /// Shallow MemberwiseClone; because every property is a string, this gives the same
        /// independent result that Clone builds field by field.
        /// </summary>
        public object Copy()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Copies all sixteen properties explicitly, so a property added to the class must also be
        /// added here or the clone leaves it null.
        /// </summary>
        public object Clone()
        {
            return new ObjectStorageConfig()
            {
                UseObjectStorageBackup = this.UseObjectStorageBackup,
                UseSSLObjectStorage = this.UseSSLObjectStorage,
                ObjectEndPoint = this.ObjectEndPoint,
                ObjectAccessKey = this.ObjectAccessKey,
                ObjectSecretKey = this.ObjectSecretKey,
                ObjectTargetCountMax = this.ObjectTargetCountMax,
                ObjectTryCountMax = this.ObjectTryCountMax,
                ObjectDeleteDay = this.ObjectDeleteDay,
                ObjectPermanentCount = this.ObjectPermanentCount,
                ObjectStorageBucketType = this.ObjectStorageBucketType,
                ObjectStorageBucketName = this.ObjectStorageBucketName,
                ObjectStorageBucketPreFix = this.ObjectStorageBucketPreFix,
                ObjectStorageUploadTimeStart = this.ObjectStorageUploadTimeStart,
                ObjectStorageUploadTimeEnd = this.ObjectStorageUploadTimeEnd,
                ObjectStorageUploadTargetFileType = this.ObjectStorageUploadTargetFileType,
                ObjectStorageDeleteType = this.ObjectStorageDeleteType,
            };
        }
    }

    public class PerfmonConfig
    {       
        public string PerfmonWebApiCallEndPointUrl { get; set; } // [중요] 성능수집DB WebAPI EndPoint Url 정보 환경설정
        public string SenderType { get; set; }
        public string SkipLoadCounter { get; set; }
        public int ProbeIntervalSec { get; set; }
        public int TableSlideMin { get; set; }
        public int CounterDataRemainTableCnt { get; set; }
        public int CounterDataPartitionMin { get; set; }
        public int CounterDataPartitionMaxCount { get; set; }
        public int WebApiIntervalModValue { get; set; }
        public int CounterLevel { get; set; }     


        /// <summary>
        /// Looks the name up with GetType().GetProperty, which matches public properties
        /// case-sensitively. An unknown name returns null, and the following GetValue or SetValue
        /// call then throws NullReferenceException. SetValue does no type conversion:
        /// config["ProbeIntervalSec"] = 30 works, but config["ProbeIntervalSec"] = "30" throws
        /// ArgumentException. Reads come back boxed as object, so an int property must be cast back
        /// by the caller.
        /// </summary>
        public object this[string propertyName]
        {
            get { return this.GetType().GetProperty(propertyName).GetValue(this, null); }
            set { this.GetType().GetProperty(propertyName).SetValue(this, value, null); }
        }

    }

}
