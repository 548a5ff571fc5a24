/*
 * Holds three pieces of install and upgrade data: a manifest of program files and directories,
 * per-version database upgrade scripts, and the full table-creation script for a new database.
 * CurrentVersion is read from the assembly's file version when the object is built, and it keys
 * the final entry of the upgrade map. The install script already has the column that the 0.9
 * upgrade adds, so a new database matches one that has been upgraded from before 0.9. How and in
 * what order these scripts are run is left to the callers.
 */
using System.Collections.Generic;
using Alnotro.Mail.Utilities;

namespace Alnotro.Mail.Services
{
    /// <summary>
    /// 数据库脚本
    /// </summary>
    public class DbVersionScript
    {
        /// <summary>
        /// 当前版本号
        /// </summary>
        public readonly string CurrentVersion = AssemblyHelper.GetFileVersion();             

        /// <summary>
        /// 程序文件列表(Key:程序文件名或创建目录名,Value:bool值表示该Key为目录[true:目录,false:文件])
        /// </summary>
        public readonly Dictionary<string, bool> ProgramFileList = new Dictionary<string, bool>
        {
            ["htmlEditor"] = true,
            ["Storage"] = true,
            ["app.ini"] = false,
            ["ChnCharInfo.dll"] = false,
            ["Dapper.dll"] = false,
            ["Dapper.Extension.dll"] = false,
            ["log"] = true,
            ["MailBee.NET.dll"] = false,
            ["mxserver.json"] = false,
            ["Newtonsoft.Json.dll"] = false,
            ["Alnotro.Mail.Client.exe"] = false,
            ["Alnotro.Mail.Client.exe.config"] = false,
            ["Alnotro.Mail.Entity.dll"] = false,
            ["Alnotro.Mail.Services.dll"] = false,
            ["Alnotro.Mail.Utilities.dll"] = false,
            ["SQLite.Interop.dll"] = false,
            ["System.Data.SQLite.dll"] = false
        };

        #region 数据库升级脚本

        /// <summary>
        /// SQLite's ADD COLUMN appends a nullable column, and rows that already exist get NULL in
        /// it. If the column is already present, the statement fails with a duplicate-column error.
        /// That happens on a second run, or on a database built from InstallVersionScript, whose
        /// MailMainFolder already declares LastMailFolderId. So it can only be applied to databases
        /// that were created before that column existed.
        /// </summary>
        private readonly string versionScript09 = @"ALTER TABLE MailMainFolder ADD COLUMN LastMailFolderId VARCHAR (50);";

        /// <summary>
        /// 获取数据库版本升级脚本列表
        /// </summary>
        /// <returns></returns>
        public IDictionary<string, string> GetDatabaseVersionScript()
        {
            // The map is built with index initializers, which set values rather than calling Add.
            // If CurrentVersion is itself "0.9", the second entry silently replaces the first with
            // an empty script, and no exception is thrown. Otherwise the map has two keys, and the
            // current version maps to an empty string, so it carries no SQL of its own. Dictionary
            // does not promise any enumeration order, so a caller that must apply versions in
            // sequence has to order the keys itself.
            return new Dictionary<string, string>
            {
                ["0.9"] = versionScript09,

                [CurrentVersion] = string.Empty,
            };
        }

        #endregion

        #region 建表脚本
        /// <summary>
        /// A single text holds many statements, each ended by a semicolon; the "--" parts are SQL
        /// line comments. No statement uses IF NOT EXISTS, so running it again on the same database
        /// fails with "table already exists". Most tables end with the same OwnerUID, CreateTime,
        /// OCode, Changed (default 0) and LastestUpdateTime columns. MailBody has one row per
        /// MailMainId. MailMainFolder's composite key lets one mail belong to several folders, but
        /// only once per folder. SQLite keeps BOOLEAN columns as integers 0 and 1, so a DEFAULT (1)
        /// column such as ReceiveSSL starts as 1.
        /// </summary>
        public readonly string InstallVersionScript = @"
CREATE TABLE AppConfig (
    [Key] TEXT PRIMARY KEY,
    Value TEXT
);
CREATE TABLE CustomerContacts (
    ContactsId        VARCHAR (50)  PRIMARY KEY    NOT NULL,
    ClientId          VARCHAR (50)  NOT NULL,
    ClientNo          VARCHAR (30)  NOT NULL,
    ClientName        VARCHAR (128),
    Linkman           VARCHAR (128),
    Email             VARCHAR (128),
    OwnerUID          VARCHAR (50)  NOT NULL,
    CreateTime        DATETIME      NOT NULL,
    OCode             VARCHAR (50)  NOT NULL,
    Changed           BOOLEAN       NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

CREATE TABLE MailAttach (
    MailAttachId    INTEGER       PRIMARY KEY AUTOINCREMENT    NOT NULL,
    MailMainId    VARCHAR (50),
    AttachType    INTEGER    NOT NULL,
    FilesName    TEXT NOT NULL,
    ContentType  TEXT,
    FilesSize    VARCHAR (32)  NOT NULL,
    ActualSize   INTEGER,
    FilesPath    VARCHAR (400) NOT NULL,
    FilesType    VARCHAR (10)  NOT NULL,
    ContentID    VARCHAR (200) ,
    FileMD5    VARCHAR (100)   ,
    OwnerUID          VARCHAR (50)  NOT NULL,
    CreateTime        DATETIME      NOT NULL,
    OCode             VARCHAR (50)  NOT NULL,
    Changed           BOOLEAN       NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

CREATE TABLE MailBody (
    MailMainId VARCHAR (50)    PRIMARY KEY    NOT NULL,
    BodyHtml   TEXT,
    BodyText   TEXT
);

CREATE TABLE MailBox (
    MailBoxId         VARCHAR (50)  PRIMARY KEY    NOT NULL,
    Sorting           INTEGER       NOT NULL    DEFAULT (1),
    DisplayName       VARCHAR (128) NOT NULL,
    SenderName        VARCHAR (128),
    Email             VARCHAR (128) NOT NULL,
    EmailPwd          VARCHAR (64),
    ProtocolTypeId    INTEGER       NOT NULL    DEFAULT (1),
    ReceiveServer     VARCHAR (100) NOT NULL,
    ReceiveSSL        BOOLEAN       NOT NULL    DEFAULT(1),
    ReceivePort       INTEGER       NOT NULL    DEFAULT (110),
    SendServer        VARCHAR (100) NOT NULL,
    SendSSL           BOOLEAN       NOT NULL    DEFAULT(1),
    SendPort          INTEGER       NOT NULL    DEFAULT (25),
    MailCount         INTEGER       NOT NULL    DEFAULT (0),
    MailSize          INTEGER       NOT NULL    DEFAULT (0),
    IsDefault         BOOLEAN       NOT NULL    DEFAULT (0),
    ReceiveTimer      INTEGER       NOT NULL    DEFAULT (15),
    KeepDays          INTEGER,
    ReceiveBeginTime  DATE,
    Bcc               TEXT,
    Cc                TEXT,
    OwnerUID          VARCHAR (50)  NOT NULL,
    CreateTime        DATETIME      NOT NULL,
    OCode             VARCHAR (50)  NOT NULL,
    Deleted           BOOLEAN       NOT NULL    DEFAULT (0),
    Changed           BOOLEAN       NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

CREATE TABLE MailBoxMessage (
    MailBoxMessageId   INTEGER       PRIMARY KEY AUTOINCREMENT    NOT NULL,
    MailBoxId      VARCHAR (50)  NOT NULL,
    MessageId      VARCHAR (100) ,--邮件ID mail header
    MailUId        VARCHAR (100) NOT NULL,--UidOnServer
    MessageUId     VARCHAR (200) NOT NULL,
    InsertTime     DATETIME          NOT NULL,
    InsertType     INTEGER           NOT NULL,
    InsertErrorNum INTEGER           DEFAULT 0,
    DeleteTime     DATETIME          NOT NULL,
    DeleteType     INTEGER           NOT NULL,
    DeleteErrorNum INTEGER           DEFAULT 0,
    MailTime       DATETIME          NOT NULL
);

CREATE TABLE MailContact (
    MailContactId   INTEGER       PRIMARY KEY AUTOINCREMENT    NOT NULL,
    ContactType    INTEGER    NOT NULL DEFAULT(1),
    EMail           VARCHAR (128) NOT NULL,
    Name     VARCHAR (64)  NOT NULL,
    NamePinyin     TEXT,
    Phone           VARCHAR (50),
    Address         VARCHAR (1024),
    CompanyName     VARCHAR (256),
    CompanyDept     VARCHAR (256),
    CompanyPost     VARCHAR (256),
    SearchContent   TEXT,
    Remark          TEXT,
    LastestContactTime    DATETIME,
    OwnerUID          VARCHAR (50)  NOT NULL,
    CreateTime        DATETIME      NOT NULL,
    OCode             VARCHAR (50)  NOT NULL,
    Changed           BOOLEAN       NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

CREATE TABLE MailFilterCondition (
    FilterConditionId   INTEGER        PRIMARY KEY AUTOINCREMENT    NOT NULL,
    FilterName          VARCHAR (100)  NOT NULL,
    Sorting          INTEGER            NOT NULL    DEFAULT 0,
    MailBoxId           VARCHAR (50)   NOT NULL,
    FilterDoTime        INTEGER            NOT NULL    DEFAULT 0,
    ConditionOpertation INTEGER            NOT NULL    DEFAULT 0,
    FilterConditions    TEXT    NOT NULL,
    FilterEvents        TEXT    NOT NULL,
    IsnoreOther         BOOLEAN    NOT NULL    DEFAULT 0,
    IsFilter            BOOLEAN    NOT NULL    DEFAULT 1,
    OwnerUID          VARCHAR (50)  NOT NULL,
    CreateTime        DATETIME      NOT NULL,
    OCode             VARCHAR (50)  NOT NULL,
    Changed           BOOLEAN       NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

CREATE TABLE MailFolder (
    MailFolderId      VARCHAR (50) PRIMARY KEY    NOT NULL,
    DisplayName       VARCHAR (128)    NOT NULL,
    FolderName        TEXT         NOT NULL,
    FolderType        INTEGER          NOT NULL    DEFAULT (0),
    Sorting           INTEGER          NOT NULL    DEFAULT (1),
    ParentId          VARCHAR (50),
    MailCount         INTEGER          NOT NULL    DEFAULT (0),
    UnreadCount       INTEGER          NOT NULL    DEFAULT (0),
    Depth             INTEGER          NOT NULL    DEFAULT (1),
    SourceTableName   VARCHAR (50)    NOT NULL,
    SourceId          VARCHAR (50) NOT NULL,
    LastestMailTime   DATETIME,
    OwnerUID          VARCHAR (50) NOT NULL,
    CreateTime        DATETIME     NOT NULL,
    OCode             VARCHAR (50) NOT NULL,
    Changed           BOOLEAN      NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

CREATE TABLE MailBlacklist (
    MailBlacklistId INTEGER    PRIMARY KEY AUTOINCREMENT    NOT NULL,
    EMail     VARCHAR (50)  NOT NULL,
    MailBoxId   VARCHAR (50),
    Remark        VARCHAR (256),
    OwnerUID          VARCHAR (50) NOT NULL,
    CreateTime        DATETIME     NOT NULL,
    OCode             VARCHAR (50) NOT NULL,
    Changed           BOOLEAN      NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

CREATE TABLE MailLabel (
    MailLabelId   VARCHAR (50)  PRIMARY KEY    NOT NULL,
    MailLabelName VARCHAR (50)  NOT NULL,
    Color         VARCHAR (50)  NOT NULL,
    Remark          TEXT,
    OwnerUID          VARCHAR (50) NOT NULL,
    CreateTime        DATETIME     NOT NULL,
    OCode             VARCHAR (50) NOT NULL,
    Changed           BOOLEAN      NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);
CREATE TABLE MailGroup (
    MailGroupId     INTEGER      PRIMARY KEY AUTOINCREMENT
                                 NOT NULL,
    MailMainId      VARCHAR (50) NOT NULL,
    Sorting         INTEGER,
    ReceiveTypeCode INTEGER      DEFAULT (1),
    ReceiveName     TEXT,
    ReceiveAddress  TEXT,
    IsSend          BOOLEAN,
    IsReceive       BOOLEAN,
    SendTime        DATETIME,
    Remark          TEXT
);
CREATE TABLE MailMain (
    MailMainId    VARCHAR (50)   PRIMARY KEY   NOT NULL,
    MailBoxId     VARCHAR (50)   NOT NULL,
    MailFolderId VARCHAR (50)    NOT NULL,
    MailFolderType  INTEGER,
    MailType      INTEGER        NOT NULL,
    Subject       TEXT,
    Summary       TEXT,
    Sender        TEXT,
    Froms         TEXT,   
    Tos           TEXT,
    Ccs           TEXT,
    Bccs          TEXT,
    ReplyTos    TEXT,
    Importance    INTEGER,
    MailTime      DATETIME    NOT NULL,
    AttachCount   INTEGER    NOT NULL    DEFAULT 0,
    ReplyCount    INTEGER    NOT NULL    DEFAULT 0,
    ForwardCount  INTEGER    NOT NULL    DEFAULT 0,
    FromId        VARCHAR (50),
    FromTypeId    INTEGER,
    MessageId      VARCHAR (100) ,
    MailUId        VARCHAR (100) NOT NULL,
    MessageUId     VARCHAR (200) NOT NULL,
    MailSize      INTEGER,
    IsEntire     BOOLEAN    NOT NULL    DEFAULT 1,
    IsEncrypted     BOOLEAN    NOT NULL    DEFAULT 0,
    IsSigned     BOOLEAN    NOT NULL    DEFAULT 0,
    Replied    BOOLEAN    NOT NULL    DEFAULT 0,    
    Unread        BOOLEAN    NOT NULL    DEFAULT 1,
    IsGroup       BOOLEAN    NOT NULL    DEFAULT 0,
    IsComplete    BOOLEAN    NOT NULL    DEFAULT 0,
    IsRemark      BOOLEAN    NOT NULL    DEFAULT 0,
    Remark        TEXT,
    IsTop         BOOLEAN            DEFAULT 0,
    IsTimer       BOOLEAN            DEFAULT 0,
    TimerSendTime DATE,
    MailState     VARCHAR (30)   NOT NULL,
    LabelInfo     TEXT,
    EmlPath     TEXT,
    IsArchived    BOOLEAN    NOT NULL    DEFAULT 0,
    Deleted       BOOLEAN    NOT NULL    DEFAULT 0,
    OwnerUID          VARCHAR (50) NOT NULL,
    CreateTime        DATETIME     NOT NULL,
    OCode             VARCHAR (50) NOT NULL,
    Changed           BOOLEAN      NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

CREATE TABLE MailMainFolder (
    MailMainId   VARCHAR (50) NOT NULL,
    MailFolderId VARCHAR (50) NOT NULL,
    LastMailFolderId VARCHAR (50),
    PRIMARY KEY (
        MailMainId,
        MailFolderId
    )
);

CREATE TABLE MailSignature (
    MailSignatureId  INTEGER        PRIMARY KEY AUTOINCREMENT    NOT NULL,
    MailBoxId        VARCHAR (50),
    Name    VARCHAR (128),
    Content TEXT ,
    IsDefault        BOOLEAN,
    SignType         INTEGER,
    OwnerUID          VARCHAR (50) NOT NULL,
    CreateTime        DATETIME     NOT NULL,
    OCode             VARCHAR (50) NOT NULL,
    Changed           BOOLEAN      NOT NULL    DEFAULT (0),
    LastestUpdateTime DATETIME
);

";
        #endregion
    }
}
