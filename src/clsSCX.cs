/*
 * Reads and writes a binary file of fixed 3000-byte sensor records, turning each record into an
 * aSensor kept in allSensors, keyed by label without regard to case. ReadAll parses every record
 * field by field in a fixed order and can run VerifySensData on each one. WriteAll and
 * WriteOneCore emit the same fields in the same order, padding or cutting each string to its fixed
 * width. The constructor builds the property metadata in dictPrInf before it sets lng, which fills
 * the German or English texts used in messages and column names. Other helpers turn the SCPort
 * number into display text, units, value ranges and HTTP indexes, query a sensor over UDP, and
 * copy or compare sensors by reflection over aSensor's properties by index. The write stream in fs
 * and binW is shared state: initBinW must run before WriteOneCore or SetFsPos, and closeBinW after
 * them.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Globalization;

/// <summary>
/// Class representing a SCX file, e.g. "TGuard.scx".
/// </summary>
public class clsSCX
{
    /// <summary>
    /// Path given to the constructor; ReadAll and initBinW both open this path, and the empty-file
    /// message inserts it.
    /// </summary>
    string fnSCX;               // filename of scx file
    /// <summary>
    /// Writer over fs, created by initBinW and closed by closeBinW; WriteOneCore writes only
    /// through it, so it must be open first.
    /// </summary>
    BinaryWriter binW;          // link to row of scx for writing
    /// <summary>
    /// Write stream shared by initBinW, SetFsPos, WriteAll and closeBinW. ReadAll declares its own
    /// local fs, so reading never touches this field.
    /// </summary>
    FileStream fs;              // link to row of scx file
    /// <summary>
    /// Written as the last bytes of every record; ReadAll reads back exactly cScxVersion.Length
    /// chars into scxVersion, so the length of this string is part of the record layout.
    /// </summary>
    private const string cScxVersion = "2.90"; // Version number of SCX writer
    /// <summary>
    /// Bytes per record. When each char is one byte, the fields ReadAll reads add up to 3000, seeks
    /// included: label, location, description and IP take 30 + 30 + 512 + 15 = 587, the four mail
    /// fields take 800, the four path fields take 1040, and the record ends with 66 reserved bytes
    /// plus 4 version chars.
    /// </summary>
    private const long TGscxRecSize = 3000;     // #define SCXRecSize 3000
    /// <summary>
    /// ReadAll stops after this many records and only traces the total; any later records stay
    /// unread.
    /// </summary>
    private const long MaxSupportedSensCnt = 999;

    /// <summary>
    /// Assigned a new list at the start of each VerifySensData call and filled by addErr; a list
    /// returned earlier keeps its contents because the next call replaces the reference instead of
    /// clearing it.
    /// </summary>
    private List<string> lstErr;                // list of errors in VerifySensData()

    /// <summary>
    /// _fn is only stored here; the file is opened later, in ReadAll and initBinW.
    /// </summary>
    public clsSCX(string _fn, string _lng = "en")
    {
        fnSCX = _fn;
        // initPrInf must run before lng is set: the lng setter calls setNls, which writes nlsNm
        // into dictPrInf[0..72] and would throw KeyNotFoundException on an empty dictionary.
        initPrInf();
        lng = _lng;
        // All 255 chars become 'R'. WriteOneCore copies 1, 3 or 66 of them into every reserved
        // gap, so the array has to stay at least 66 long.
        for (int i = 0; i < arrReserved.Length; i++)
        {
            arrReserved[i] = 'R'; // so that it shows up with letter "R"
        }
    }

    #region PropertyInformation

    /// <summary>
    /// Width in chars of the label and location fields in a record; addErr also pads the label
    /// prefix of each message to this width.
    /// </summary>
    public const int cMaxLblLoc = 30;
    public const int cMaxDescr = 512;
    /// <summary>
    /// Fixed field widths in a record: WriteOneCore pads each string with spaces to this many
    /// chars, and ReadAll reads back exactly this many.
    /// </summary>
    const int cMaxIPAddr = 15, cMaxHostNm = 64, cMaxACUnit = 4;
    /// <summary>
    /// cMaxNonAlarm counts bytes of arrNonAlarm, not chars. cMaxPath serves all four file-path
    /// fields, and cMaxFifty serves both OwnSubj and CAMParas.
    /// </summary>
    const int cMaxPath = 260, cMaxNonAlarm = 42, cMaxMail = 200, cMaxFifty = 50, cMaxOwnBody = 160, cMaxSensMiss = 40;

    /// <summary>Properties of a sensor, index numbering according to SCXgui numbering.</summary>
    public class tPropInf
    {
        /// <summary>
        /// Index in 0..72, the same number as the key of this entry in dictPrInf.
        /// </summary>
        public int idxProp;
        public string nlsNm;
        /// <summary>
        /// Width in chars of the string field, set by initPrInf; -1 for every index that is not one
        /// of the fixed-width strings.
        /// </summary>
        public int maxLen;
    }

    /// <summary>
    /// Indices 0..72: index 0 is the sensor number and 1..72 are the aSensor properties in
    /// declaration order, so nPropNames, dictPrInf and the CompareSens loop all span this count.
    /// </summary>
    public const int cPropCnt = 73;

    /// <summary>
    /// Localized column names, replaced by a whole new array on every change of lng.
    /// </summary>
    private string[] nPropNames;

    /// <summary>
    /// Named indices for the properties that get a maxLen or special handling. The unnamed ones,
    /// such as 3 for ParticipateInPoll, appear as plain numbers in setNls and props01.
    /// </summary>
    public const int propIdxLabel = 1, propIdxLocation = 2, propIdxIPAddress = 5, propIdxHostName = 7, propIdxSCxPort = 9, propIdxTimeout = 10,
        propIdxACUnit = 11, propIdxDescr = 17, propIdxLoLim = 20, propIdxLoSndFile = 22, propIdxLoTrials = 23, propIdxHiLim = 29, propIdxHiSndFile = 31,
        propIdxHiTrials = 32, propIdxNonAlarmHours = 36, propIdxMailToName = 37, propIdxMailToMail = 38, propIdxMailCcName = 39, propIdxMailCcMail = 40,
        propIdxOwnSubj = 42, propIdxOwnBody = 44, propIdxAOFSndFile = 49, propIdxSensMissText = 51, propIdxCAMFile = 54, propIdxCAMParas = 55, propIdxCalibMode = 67,
        propIdxCalT1Meas = 68, propIdxCalT1Ref = 69, propIdxCalT2Meas = 70, propIdxCalT2Ref = 71, propIdxCalSampleMeas = 72;

    #endregion PropertyInformation

    #region NlsInit

    /// <summary>
    /// Setting lng runs setNls at once, so all texts and the names in dictPrInf switch together;
    /// any value other than "de" yields English.
    /// </summary>
    public string lng
    {
        get { return _lng; }
        set { _lng = value; setNls(); }
    }

    /// <summary>
    /// Backing field; outside setNls, read it through lng.
    /// </summary>
    private string _lng; // language, "en" or "de"

    /// <summary>NLS texts, set in setNls().</summary>
    string nSwitch, nLength0, nDuplMsg, nReadErr, n01Err, nxyErr, nTooLong, nIsMiss, nInvChars, nPathIn, nFilenameIn,
        nInvRange, nTooLow, nTooHigh, nR1andR2, nLoGreaterHi, nNoValidIP, nSensNF, nGetByNumToHi, nGetByNum0,
        nGetByNumNf, nMoreThanMaxSensCnt;

    /// <summary>
    /// Builds each text as a ternary on _lng, so only "de" selects German. Each text is later
    /// passed as the first argument of GST.Repl, followed by one value per %n marker at its call
    /// site; for example, nLength0 gets the file name.
    /// </summary>
    private void setNls()
    {
        nSwitch = _lng == "de" ? "Schalter" : "Switch";
        nLength0 = _lng == "de" ? "Die Datei\r\n%1\r\nist leer (0 Bytes)!" : "File\r\n%1\r\nis empty (0 bytes)!";
        // Used when allSensors.Add fails for a record: %1 is the record's position, %2 its label,
        // %3 the exception text, %4 the number of sensors added before it and %5 the record count
        // derived from the file length.
        nDuplMsg = _lng == "de" ? "Fehler beim Versuch Sensor #%1 \"%2\" aus der Datei TGuard.scx zu lesen:\r\n%3" +
                                  "\r\nHINWEIS: Das Einlesen wurde abgebrochen: Nur %4 von %5 Sensoren wurden eingelesen."
            : "Error trying to add sensor #%1 \"%2\" reading TGuard.scx:\r\n%3\r\nNOTE: Reading canceled: " +
              "Only %4 or %5 sensors were read so far.";
        nReadErr = _lng == "de"
            ? "Fehler beim Einlesen der Datei TGuard.scx.\r\nAnzahl der bis zum Fehler gelesenen Sensoren: %1. Fehler:\r\n%2" +
              "\r\n\r\nFalsches Dateiformat?"
            : "Error reading sensors from file TGuard.scx.\r\nNumber of read sensors until error: %1." +
              " Error:\r\n%2\r\n\r\nWrong file format?";
        n01Err = _lng == "de" ? "\"%1\" muss 0 oder 1 sein (gelesen: \"%2\")." : "\"%1\" must be 0 or 1 (read: \"%2\").";
        nxyErr = _lng == "de"
            ? "\"%1\" muss im Bereich %2 liegen (gelesen: \"%3\")."
            : "\"%1\" must be within range %2 (read: \"%3\").";
        nTooLong = _lng == "de"
            ? "\"%1\" ist zu lang (%2 Zeichen). Maximale Länge ist %3 Zeichen."
            : "\"%1\" is too long (%2 characters). Maximum length is %3 characters.";
        nIsMiss = _lng == "de" ? "\"%1\" fehlt" : "\"%1\" is missing";
        nInvChars = _lng == "de"
            ? "\"%1\" enthält unzulässige Zeichen (gelesen: \"%2\"). " +
              "Dies sind die %3 Zeichen, die *nicht* für \"%1\" erlaubt sind: %4"
            : "\"%1\" contains invalid characters (read: \"%2\"). " +
              "The %3 characters that are *not* permitted for \"%1\" are: %4";
        nPathIn = _lng == "de" ? "[Der Pfad in] " : "[The path in] ";
        nFilenameIn = _lng == "de" ? "[Der Dateiname in] " : "[The filename in] ";
        nInvRange = _lng == "de"
            ? "\"%1\" (gelesen: \"%2\") liegt nicht im zulässigen Bereich (%3 bis %4) für den Sensor-Quellen-Typ \"%5\"."
            : "\"%1\" (read: \"%2\") is not within the permissible range (%3 to %4) for the sensor source type \"%5\".";
        nTooLow = _lng == "de"
            ? "\"%1\" (gelesen: \"%2\") ist kleiner als der kleinste zulässige Wert (%3) für den " +
              "Sensor-Quellen-Typ \"%4\"."
            : "\"%1\" (read: \"%2\") is lower than the lowest permissible value (%3) for sensor " +
              "source type \"%4\".";
        nTooHigh = _lng == "de"
            ? "\"%1\" (gelesen: \"%2\") ist größer als der größte zulässige Wert (%3) für den " +
              "Sensor-Quellen-Typ \"%4\"."
            : "\"%1\" (read: \"%2\") is greater than the largest permissible value (%3) for sensor " +
              "source type \"%4\".";
        nR1andR2 = _lng == "de"
            ? "AlarmChanR1 UND AlarmChanR2 sind gesetzt, aber nur einer der beiden " +
              "Einstellungen darf gesetzt sein (entweder AlarmChanR1 ODER AlarmChanR2)."
            : "AlarmChanR1 AND AlarmChanR2 are set, but only one of them may be set (either " +
              "AlarmChanR1 OR AlarmChanR2).";
        nLoGreaterHi = _lng == "de"
            ? "Der untere Grenzwert (\"LoLimitDeg\", gelesen: \"%1\") darf nicht größer sein " +
              "als der obere (\"HiLimitDeg\", gelesen: \"%2\")."
            : "The lower limit value (\"LoLimitDeg\", read: \"%1\") must not be greater than the upper limit " +
              "value (\"HiLimitDeg\", read: \"%2\").";
        nNoValidIP = _lng == "de" ? "\"%1\" (%2) ist keine gültige IPv4 Adresse." : "\"%1\" (%2) is no valid IPv4 address.";
        nSensNF = _lng == "de" ? "!Fehler: Sensor \"%1\" nicht gefunden." : "!Error: Sensor \"%1\" not found.";
        nGetByNumToHi = _lng == "de"
            ? "!Fehler: clsSCX|GetSensorByNumber: Kann Sensor #%1 nicht lesen. " +
              "Es sind nur %2 Sensoren im <dictionary>."
            : "!Err: clsSCX|GetSensorByNumber: Can not get sensor #%1. There are only %2 sensors in the <dictionary>.";
        nGetByNum0 = _lng == "de"
            ? "!Fehler: clsSCX|GetSensorByNumber: Nummer muss >0 sein"
            : "!Err: clsSCX|GetSensorByNumber: Number must be >0";
        nGetByNumNf = _lng == "de"
            ? "!Fehler: clsSCX|GetSensorByNumber: Sensor mit Position #%1 nicht gefunden."
            : "!Err: clsSCX|GetSensorByNumber: No sensor with pos #%1 could be found.";
        // MaxSupportedSensCnt is joined into the text here, which leaves only %1, the record count
        // from the file length, for GST.Repl.
        nMoreThanMaxSensCnt = _lng == "de"
            ? "Das Einlesen wurde nach " + MaxSupportedSensCnt.ToString() + " Sensoren abgebrochen. (Die TGuard.scx enthält %1 Sensoren.)"
            : "Reading sensors canceled after " + MaxSupportedSensCnt.ToString() + " sensors. (TGuard.scx contains %1 sensors.)";

        // A new array on every call, so no names from the previous language remain.
        nPropNames = new string[cPropCnt];
        // Index 0 has no aSensor property; it names the sensor number column.
        nPropNames[0] = _lng == "de" ? "#" : "#";
        nPropNames[propIdxLabel]    = _lng == "de" ? "Name" : "Label";
        nPropNames[propIdxLocation] = _lng == "de" ? "Ort" : "Location";
        nPropNames[3] = _lng == "de" ? "Akt.?" : "Act.?";
        nPropNames[4] = _lng == "de" ? "*.tg?" : "*.tg?";
        nPropNames[propIdxIPAddress] = _lng == "de" ? "IP-Adresse" : "IP address";
        nPropNames[6] = _lng == "de" ? "Host?" : "Host?";
        nPropNames[propIdxHostName] = _lng == "de" ? "Hostname" : "Hostname";
        nPropNames[8] = _lng == "de" ? "DynPort" : "DynPort";
        nPropNames[propIdxSCxPort] = _lng == "de" ? "SCxPort" : "SCxPort";
        nPropNames[propIdxTimeout] = _lng == "de" ? "Timeout" : "Timeout";
        nPropNames[propIdxACUnit] = _lng == "de" ? "AC-Einheit" : "AC Unit";
        nPropNames[12] = _lng == "de" ? "Schalter?" : "Switch?";
        nPropNames[13] = _lng == "de" ? "Wartgs.St.?" : "Maint.Plug?";

        nPropNames[14] = _lng == "de" ? "AlarmRel#1?" : "AlarmRel#1?";
        nPropNames[15] = _lng == "de" ? "AlarmRel#2?" : "AlarmRel#2?";
        nPropNames[16] = _lng == "de" ? "AlarmRelNO?" : "AlarmRelNO?";
        nPropNames[propIdxDescr] = _lng == "de" ? "Beschreibung" : "Description";
        nPropNames[18] = _lng == "de" ? "LoPopWin?" : "LoPopWin?";
        nPropNames[19] = _lng == "de" ? "LoMail?" : "LoMail?";
        nPropNames[propIdxLoLim] = _lng == "de" ? "LoLimit" : "LoLimit";
        nPropNames[21] = _lng == "de" ? "LoSnd?" : "LoSnd?";
        nPropNames[propIdxLoSndFile] = _lng == "de" ? "LoSndDatei" : "LoSndFile";
        nPropNames[propIdxLoTrials] = _lng == "de" ? "LoWdh." : "LoTrials";
        nPropNames[24] = _lng == "de" ? "LoSer?" : "LoSer?";
        nPropNames[25] = _lng == "de" ? "LoEvt?" : "LoEvt?";
        nPropNames[26] = _lng == "de" ? "LoEvtMail?" : "LoEvtMail?";
        nPropNames[27] = _lng == "de" ? "HiPopWin?" : "HiPopWin?";
        nPropNames[28] = _lng == "de" ? "HiMail?" : "HiMail?";
        nPropNames[propIdxHiLim] = _lng == "de" ? "HiLimit" : "HiLimit";
        nPropNames[30] = _lng == "de" ? "HiSnd?" : "HiSnd?";
        nPropNames[propIdxHiSndFile] = _lng == "de" ? "HiSndDatei" : "HiSndFile";
        nPropNames[propIdxHiTrials] = _lng == "de" ? "HiWdh." : "HiTrials";
        nPropNames[33] = _lng == "de" ? "HiSer?" : "HiSer?";
        nPropNames[34] = _lng == "de" ? "HiEvt?" : "HiEvt?";
        nPropNames[35] = _lng == "de" ? "HiEvtMail?" : "HiEvtMail?";
        nPropNames[propIdxNonAlarmHours] = _lng == "de" ? "NichtAlarmStd." : "NonAlarmHours";

        nPropNames[propIdxMailToName] = _lng == "de" ? "E-Mail Name" : "E-mail Name";
        nPropNames[propIdxMailToMail] = _lng == "de" ? "E-Mail Adresse" : "E-mail Address";
        nPropNames[propIdxMailCcName] = _lng == "de" ? "E-Mail CcName" : "E-mail CcName";
        nPropNames[propIdxMailCcMail] = _lng == "de" ? "E-Mail CcAdresse" : "E-mail CcAddress";
        nPropNames[41] = _lng == "de" ? "Eig.Betreff?" : "OwnSubject?";
        nPropNames[propIdxOwnSubj] = _lng == "de" ? "Eig.Betreff" : "OwnSubject";
        nPropNames[43] = _lng == "de" ? "Eig.Mailtext?" : "OwnBody?";
        nPropNames[propIdxOwnBody] = _lng == "de" ? "Eig.Mailtext" : "OwnBody";
        nPropNames[45] = _lng == "de" ? "AOF?" : "AOF?";
        nPropNames[46] = _lng == "de" ? "AOFPopWin?" : "AOFPopWin?";
        nPropNames[47] = _lng == "de" ? "AOFMail?" : "AOFMail?";
        nPropNames[48] = _lng == "de" ? "AOFSnd?" : "AOFSnd?";
        nPropNames[propIdxAOFSndFile] = _lng == "de" ? "AOFSndDatei" : "AOFSndFile";
        nPropNames[50] = _lng == "de" ? "AOFSensFehltText?" : "AOFSensMissText?";
        nPropNames[propIdxSensMissText] = _lng == "de" ? "AOFSensFehltText" : "AOFSensMissText";
        nPropNames[52] = _lng == "de" ? "CAM?" : "CAM?";
        nPropNames[53] = _lng == "de" ? "CAMDateiAusf.?" : "CAMexecFile?";
        nPropNames[propIdxCAMFile] = _lng == "de" ? "CAMDatei" : "CAMFile";
        nPropNames[propIdxCAMParas] = _lng == "de" ? "CAMParameter" : "CAMParameters";
        nPropNames[56] = _lng == "de" ? "CAMTGParam.anh.?" : "CAMappdTGParam.?";
        nPropNames[57] = _lng == "de" ? "CAMRelIFschalten?" : "CAMtriggerRelIF?";
        nPropNames[58] = _lng == "de" ? "CAMRelIFCOMport" : "CAMRelIFCOMport";
        nPropNames[59] = _lng == "de" ? "CAMRelIFRelais#" : "CAMRelIFRelay#";
        nPropNames[60] = _lng == "de" ? "CAMRelIFModus" : "CAMRelIFMode";
        nPropNames[61] = _lng == "de" ? "CAMNetIOschalten?" : "CAMtriggerNetIO?";
        nPropNames[62] = _lng == "de" ? "CAMNetIOGer.#" : "CAMNetIODev#";
        nPropNames[63] = _lng == "de" ? "CAMNetIO230V" : "CAMNetIO230V";
        nPropNames[64] = _lng == "de" ? "CAMNetIOModus" : "CAMNetIOMode";
        nPropNames[65] = _lng == "de" ? "CAMAusf.Modus" : "CAMExecMode";

        nPropNames[66] = _lng == "de" ? "Kalib?" : "Calib?";
        nPropNames[propIdxCalibMode] = _lng == "de" ? "KalibModus" : "CalibMode";
        nPropNames[propIdxCalT1Meas] = _lng == "de" ? "KalibT1Gem." : "CalibT1Meas.";
        nPropNames[propIdxCalT1Ref] = _lng == "de" ? "KalibT1Ref." : "CalibT1Ref.";
        nPropNames[propIdxCalT2Meas] = _lng == "de" ? "KalibT2Gem." : "CalibT2Meas.";
        nPropNames[propIdxCalT2Ref] = _lng == "de" ? "KalibT2Ref." : "CalibT2Ref.";
        nPropNames[propIdxCalSampleMeas] = _lng == "de" ? "KalibBeisp." : "CalibSample";

        // Copies the localized names into dictPrInf, whose entries initPrInf created with "n/a";
        // all 73 keys must already exist, which is why the constructor calls initPrInf first.
        for (int i = 0; i < cPropCnt; i++)
        {
            dictPrInf[i].nlsNm = nPropNames[i];
        }
    }

    #endregion NlsInit

    #region ReadScx

    /// <summary>
    /// Properties of a sensor. The order of the properties matches the property index numbering (nPropNames)
    /// and is used via reflection, e.g. in copyAllSensors() and CompareSens().
    /// </summary>
    public class aSensor
    {
        /// <summary>
        /// 1-based position of the record in the file, set by ReadAll and searched by
        /// GetSensorByNumber; WriteAll does not read it. It is a field, so reflection over
        /// properties skips it.
        /// </summary>
        public int posInSCX;
        /// <summary>
        /// Version text read from the end of the record; WriteOneCore ignores it and always writes
        /// cScxVersion.
        /// </summary>
        public string scxVersion;
        /// <summary>
        /// Set only by a successful GetUDPdata, so it is null until then; copyAllSensors does not
        /// carry it over.
        /// </summary>
        public UDPdata udpData;

        /// <summary>
        /// The declaration order of the properties matters. sensProps lists them by reflection, and
        /// copyAllSensors and CompareSens address them by position, so sensProps[k] must stay the
        /// property with index k + 1; adding, removing or moving a property shifts every later
        /// index.
        /// </summary>
        public string Label { get; set; }                // 1, no entry for [0]: sensor number
        public string Location { get; set; }             // 2
        public byte ParticipateInPoll { get; set; }      // 3
        public byte TgFileOut { get; set; }              // 4
        public string IPAddr { get; set; }               // 5
        public byte HostNotIP { get; set; }              // 6
        public string HostName { get; set; }             // 7
        public byte DynPort { get; set; }                // 8
        public byte SCPort { get; set; }                 // 9
        public byte Timeout { get; set; }                // 10
        public string ACUnit { get; set; }               // 11
        public byte IsSwitch { get; set; }               // 12
        public byte MaintPlug { get; set; }              // 13
        public byte AlarmChanR1 { get; set; }            // 14
        public byte AlarmChanR2 { get; set; }            // 15
        public byte AlarmChanNO { get; set; }            // 16
        public string Description { get; set; }          // 17
        public byte LoLimitPopUp { get; set; }           // 18
        public byte LoLimitMail { get; set; }            // 19
        public float LoLimitDeg { get; set; }            // 20
        public byte LoLimitSound { get; set; }           // 21
        public string LoLimitSoundFile { get; set; }     // 22
        public byte LoLimitTrials { get; set; }          // 23
        public byte LoLimitSerMode { get; set; }         // 24
        public byte LoLimitEvtMode { get; set; }         // 25
        public byte LoLimitEvtMail { get; set; }         // 26
        public byte HiLimitPopUp { get; set; }           // 27
        public byte HiLimitMail { get; set; }            // 28
        public float HiLimitDeg { get; set; }            // 29
        public byte HiLimitSound { get; set; }           // 30
        public string HiLimitSoundFile { get; set; }     // 31
        public byte HiLimitTrials { get; set; }          // 32
        public byte HiLimitSerMode { get; set; }         // 33
        public byte HiLimitEvtMode { get; set; }         // 34
        public byte HiLimitEvtMail { get; set; }         // 35
        /// <summary>
        /// Raw bytes, read as exactly cMaxNonAlarm (42) bytes and written at the array's own
        /// length, so any other length changes the size of the written record.
        /// </summary>
        public byte[] arrNonAlarm { get; set; }          // 36
        public string MailToName { get; set; }           // 37
        public string MailToMail { get; set; }           // 38
        public string MailCcName { get; set; }           // 39
        public string MailCcMail { get; set; }           // 40
        public byte UseOwnSubj { get; set; }             // 41
        public string OwnSubj { get; set; }              // 42
        public byte UseOwnBody { get; set; }             // 43
        public string OwnBody { get; set; }              // 44
        public byte UseAOF { get; set; }                 // 45
        public byte AOFPopUp { get; set; }               // 46
        public byte AOFMail { get; set; }                // 47
        public byte AOFSound { get; set; }               // 48
        public string AOFSoundFile { get; set; }         // 49
        public byte AOFUseSensMissText { get; set; }     // 50
        public string AOFSensMissText { get; set; }      // 51
        public byte UseCAM { get; set; }                 // 52
        public byte CAMexecFile { get; set; }            // 53
        public string CAMFile { get; set; }              // 54
        public string CAMParas { get; set; }             // 55
        public byte CAMAppdTGParas { get; set; }         // 56
        public byte CAMexecRelIF { get; set; }           // 57
        public byte CAMRelIFCOM { get; set; }            // 58
        public byte CAMRelIFRel { get; set; }            // 59
        public byte CAMRelIFMode { get; set; }           // 60
        public byte CAMexecNetIO { get; set; }           // 61
        public byte CAMNetIOno { get; set; }             // 62
        public byte CAMNetIOout { get; set; }            // 63
        public byte CAMNetIOMode { get; set; }           // 64
        public byte CAMexec { get; set; }                // 65
        public byte CalEnable { get; set; }              // 66
        public byte CalMode { get; set; }                // 67
        public float CalT1Meas { get; set; }             // 68
        public float CalT1Ref { get; set; }              // 69
        public float CalT2Meas { get; set; }             // 70
        public float CalT2Ref { get; set; }              // 71
        public float CalSampleMeas { get; set; }         // 72

        /// <summary>
        /// A field and not a property, so reflection in copyAllSensors and CompareSens leaves it
        /// out.
        /// </summary>
        public clsTgcInfo tgcInfo = new clsTgcInfo();
    } // SCX->aSensor

    /// <summary>
    /// Source of the filler bytes for the reserved gaps of each written record; the constructor
    /// fills it with 'R'.
    /// </summary>
    char[] arrReserved = new char[255];

    /// <summary>
    /// Range sets for VerifySensData, built as Enumerable.Range(start, count), so en80to89 covers
    /// 80..89 and en0to21 covers 0..21; each Contains call walks the range again.
    /// </summary>
    private readonly IEnumerable<int> en0to1 = Enumerable.Range(0, 2);
    private readonly IEnumerable<int> en1to99 = Enumerable.Range(1, 99);
    private readonly IEnumerable<int> en0to99 = Enumerable.Range(0, 100);
    private readonly IEnumerable<int> en80to89 = Enumerable.Range(80, 10);
    private readonly IEnumerable<int> en0to21 = Enumerable.Range(0, 22);
    private readonly IEnumerable<int> en1to16 = Enumerable.Range(1, 16);
    private readonly IEnumerable<int> en1to8 = Enumerable.Range(1, 8);
    private readonly IEnumerable<int> en0to3 = Enumerable.Range(0, 4);
    private readonly IEnumerable<int> en1to15 = Enumerable.Range(1, 15);
    private readonly IEnumerable<int> en0to2 = Enumerable.Range(0, 3);
    private readonly IEnumerable<int> en0to7 = Enumerable.Range(0, 8);

    /// <summary>
    /// Chars that invCharCheck rejects in ACUnit.
    /// </summary>
    private char[] arrACUnitNOTvalid = { '+', '-', '/', '.', ',', '|' };

    /// <summary>Verification errors of the last ReadAll(true), empty if none.</summary>
    public string DataVerifyErrors = string.Empty;

    /// <summary>All sensors read by ReadAll(), key is the sensor label.</summary>
    public Dictionary<string, aSensor> allSensors = new Dictionary<string, aSensor>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Reads all sensors of the SCX file into allSensors.</summary>
    /// <param name="verifySensorData">When true, strings and values are checked for maximum length etc.</param>
    /// <returns>Empty string on success, otherwise error message.</returns>
    /// <seealso cref="GetSensorByLabel"/>
    public string ReadAll(bool verifySensorData = false)
    {
        // Stays empty on success; every early return carries a localized message instead.
        string res = string.Empty;
        // Cleared first, so errors from an earlier call never remain after a failed or unverified
        // read.
        DataVerifyErrors = string.Empty;

        // Counts the records started, 1-based; it becomes posInSCX and the progress count in error
        // messages.
        int curPosInSCX = 0;
        int numRecords;
        var verificationErrors = new List<string>();
        var verificationErrForOne = new List<string>();

        // Local variable that hides the fs field, so reading cannot disturb an open write stream.
        FileStream fs = null;
        try
        { 
            // Cleared before the open, so after any error allSensors holds only the sensors added
            // before the failure, or none.
            allSensors.Clear();
            fs = File.Open(fnSCX, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            long fileLength = fs.Length;
            // Integer division, e.g. 6500 bytes gives 2. Only messages use this count; the loop
            // runs until the stream position reaches the length.
            numRecords = (int)(fs.Length / TGscxRecSize); // number of sensors
            // An empty file returns the nLength0 message at once, and the finally block still
            // closes the stream.
            if (fileLength == 0)
            {
                return GST.Repl(nLength0, fnSCX);
            }
            // Encoding.Default decodes the fixed-width text fields. ReadChars counts chars, not
            // bytes, so the byte layout holds only while each char is one byte in that encoding.
            var binR = new BinaryReader(fs, Encoding.Default);
            fs.Seek(0, SeekOrigin.Begin);
            // A partial record at the end makes a read past the end throw EndOfStreamException;
            // the outer catch turns that into nReadErr with the count reached so far.
            while (fs.Position < fileLength)
            {
                curPosInSCX++;
                // Example: a file of 1000 records reads 999 of them, then curPosInSCX becomes 1000
                // and the loop ends with a trace line, not an error.
                if (curPosInSCX > MaxSupportedSensCnt)
                {
                    Trace.WriteLine(GST.Repl(nMoreThanMaxSensCnt, numRecords.ToString()));
                    break;
                }
                var sens = new aSensor();
                sens.posInSCX = curPosInSCX;
                // Each string is read at its full fixed width, and only trailing spaces are
                // trimmed, so leading spaces and any other padding chars stay in the value.
                sens.Label             = new string(binR.ReadChars(cMaxLblLoc)).TrimEnd(' ');
                sens.Location          = new string(binR.ReadChars(cMaxLblLoc)).TrimEnd(' ');
                sens.Description       = new string(binR.ReadChars(cMaxDescr)).TrimEnd(' ');
                sens.IPAddr            = new string(binR.ReadChars(cMaxIPAddr)).TrimEnd(' ');
                sens.SCPort            = binR.ReadByte();
                sens.MaintPlug         = binR.ReadByte();
                sens.AlarmChanR1       = binR.ReadByte();
                sens.AlarmChanR2       = binR.ReadByte();
                sens.Timeout           = binR.ReadByte();
                // Reserved gaps are skipped with Seek instead of being read. The order of reads
                // and seeks must match WriteOneCore exactly, or every later field shifts.
                fs.Seek(3, SeekOrigin.Current); // 3 bytes _reserved
                sens.ParticipateInPoll = binR.ReadByte();
                sens.DynPort           = binR.ReadByte();
                sens.TgFileOut         = binR.ReadByte();
                sens.IsSwitch          = binR.ReadByte();
                sens.CalEnable         = binR.ReadByte();
                sens.CalMode           = binR.ReadByte();
                sens.MailToName        = new string(binR.ReadChars(cMaxMail)).TrimEnd(' ');
                sens.MailToMail        = new string(binR.ReadChars(cMaxMail)).TrimEnd(' ');
                sens.MailCcName        = new string(binR.ReadChars(cMaxMail)).TrimEnd(' ');
                sens.MailCcMail        = new string(binR.ReadChars(cMaxMail)).TrimEnd(' ');
                sens.CalT1Meas         = binR.ReadSingle(); // single
                sens.LoLimitDeg        = binR.ReadSingle(); // single
                sens.LoLimitTrials     = binR.ReadByte();
                fs.Seek(3, SeekOrigin.Current); // 3 bytes _reserved
                sens.LoLimitSerMode    = binR.ReadByte();
                sens.AlarmChanNO       = binR.ReadByte();
                sens.LoLimitEvtMode    = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.LoLimitSound      = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.LoLimitSoundFile  = new string(binR.ReadChars(cMaxPath)).TrimEnd(' ');
                sens.LoLimitMail       = binR.ReadByte();
                sens.LoLimitEvtMail    = binR.ReadByte();
                sens.LoLimitPopUp      = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.HiLimitDeg        = binR.ReadSingle(); // single
                sens.HiLimitTrials     = binR.ReadByte();
                fs.Seek(3, SeekOrigin.Current); // 3 bytes _reserved
                sens.HiLimitSerMode    = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.HiLimitEvtMode    = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.HiLimitSound      = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.HiLimitSoundFile  = new string(binR.ReadChars(cMaxPath)).TrimEnd(' ');
                sens.HiLimitMail       = binR.ReadByte();
                sens.HiLimitEvtMail    = binR.ReadByte();
                sens.HiLimitPopUp      = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.UseOwnSubj        = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.OwnSubj           = new string(binR.ReadChars(cMaxFifty)).TrimEnd(' ');
                sens.UseOwnBody        = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.OwnBody           = new string(binR.ReadChars(cMaxOwnBody)).TrimEnd(' ');
                sens.UseAOF            = binR.ReadByte();
                fs.Seek(1, SeekOrigin.Current); // 1 byte _reserved
                sens.AOFPopUp          = binR.ReadByte();
                sens.CAMexecNetIO      = binR.ReadByte();
                sens.AOFMail           = binR.ReadByte();
                sens.CAMNetIOno        = binR.ReadByte();
                sens.AOFSound          = binR.ReadByte();
                sens.CAMNetIOMode      = binR.ReadByte();
                sens.AOFSoundFile      = new string(binR.ReadChars(cMaxPath)).TrimEnd(' ');
                sens.UseCAM            = binR.ReadByte();
                sens.CAMRelIFRel       = binR.ReadByte();
                sens.CAMFile           = new string(binR.ReadChars(cMaxPath)).TrimEnd(' ');
                sens.CAMParas          = new string(binR.ReadChars(cMaxFifty)).TrimEnd(' ');
                sens.CAMAppdTGParas    = binR.ReadByte();
                sens.CAMexecFile       = binR.ReadByte();
                sens.CAMexec           = binR.ReadByte();
                sens.CAMexecRelIF      = binR.ReadByte();
                sens.AOFUseSensMissText= binR.ReadByte();

                sens.CAMRelIFMode      = binR.ReadByte();
                sens.AOFSensMissText   = new string(binR.ReadChars(cMaxSensMiss)).TrimEnd(' ');
                sens.HostNotIP         = binR.ReadByte();
                sens.CAMNetIOout       = binR.ReadByte();
                sens.HostName          = new string(binR.ReadChars(cMaxHostNm)).TrimEnd(' ');
                sens.CalT1Ref          = binR.ReadSingle(); // single
                sens.CalT2Meas         = binR.ReadSingle(); // single
                sens.CalT2Ref          = binR.ReadSingle(); // single
                sens.CalSampleMeas     = binR.ReadSingle(); // single
                sens.arrNonAlarm       = binR.ReadBytes(cMaxNonAlarm);
                sens.ACUnit            = new string(binR.ReadChars(cMaxACUnit)).TrimEnd(' ');
                sens.CAMRelIFCOM       = binR.ReadByte();
                // After the 66 reserved bytes the stream is 2996 bytes into the record, where the
                // 4 version chars finish it.
                fs.Seek(66, SeekOrigin.Current); // 66 bytes _reserved
                // The last 4 bytes of the record, written from cScxVersion.
                sens.scxVersion = new string(binR.ReadChars(cScxVersion.Length)).TrimEnd(' ');

                // The inner try covers only verification and the dictionary add, so per-record
                // problems end with nDuplMsg, while read failures go to the outer catch.
                try
                {
                    // Verification errors neither stop reading nor skip the sensor: it is still
                    // added, and the messages are only gathered for DataVerifyErrors.
                    if (verifySensorData)
                    {
                        verificationErrForOne = VerifySensData(sens);
                        if (verificationErrForOne.Count > 0)
                        {
                            verificationErrors.AddRange(verificationErrForOne);
                        }
                    }

                    // Keys compare without regard to case, so the labels "Room1" and "ROOM1"
                    // collide; Add then throws ArgumentException and the read ends with nDuplMsg.
                    allSensors.Add(sens.Label, sens);
                }
                catch (Exception e)
                {
                    // The early return leaves allSensors holding the curPosInSCX - 1 sensors added
                    // before the failing record; the finally block closes the stream once more.
                    binR.Close();
                    fs.Close();
                    // Example: a duplicate at record 5 of a file with 8 records gives %1 = 5, %4 =
                    // 4 and %5 = 8.
                    res = GST.Repl(nDuplMsg, curPosInSCX.ToString(), sens.Label, GST.msgEx(e), (curPosInSCX - 1).ToString(),
                        numRecords.ToString());
                    return res;
                }
            }
            binR.Close();
            fs.Close();
        }
        catch (Exception e)
        {
            // Any other failure ends here, such as a file not found or a cut-off last record.
            // Verification errors gathered so far are lost, because DataVerifyErrors is set only
            // after the loop.
            res = GST.Repl(nReadErr, curPosInSCX.ToString(), GST.msgEx(e));
            return res;
        }
        // The stream is closed on every path, the early returns included.
        finally { fs?.Close(); }

        // Joined one per line. res stays empty here, so callers must check DataVerifyErrors apart
        // from the return value.
        if (verificationErrors.Count > 0)
            DataVerifyErrors = string.Join(Environment.NewLine, verificationErrors.ToArray());

        return res;
    }

    /// <summary>Moves the position of the write stream to the given sensor. E.g. SetFsPos(1) shows the start.</summary>
    /// <param name="pos">The sensor number, i.e. line number + 1.</param>
    public void SetFsPos(int pos)
    {
        // Moves the write stream from initBinW, not a reading stream. Example: pos 3 gives
        // position 6000, the start of the third record.
        fs.Position = (pos - 1) * TGscxRecSize;
    }

    #endregion ReadScx

    #region CheckScxData

    // Add an error message to the list of VerifySensData():
    private void addErr(aSensor sens, string errTxt)
    {
        // Puts the label, padded to 30 chars, in front of every message, so messages from several
        // sensors line up once they are joined into DataVerifyErrors.
        lstErr.Add(sens.Label.PadRight(cMaxLblLoc) + ": " + errTxt);
    }

    private void byt01Check(byte bVal, string sValName, aSensor sens)
    {
        // The byte is widened to int for Contains; only 0 and 1 pass.
        if (!en0to1.Contains(bVal))
            addErr(sens, GST.Repl(n01Err, sValName, bVal.ToString()));
    }
    private void byt02Check(byte bVal, string sValName, aSensor sens)
    {
        // Only 0, 1 and 2 pass; the three sound settings use this check.
        if (!en0to2.Contains(bVal))
            addErr(sens, GST.Repl(nxyErr, sValName, "0..2", bVal.ToString()));
    }
    private void lenCheck(string sVal, string sValName, int maxLen, aSensor sens)
    {
        // Counts chars. Values read by ReadAll are never longer than their field width, so this
        // check fires only for values set in memory.
        if (sVal.Length > maxLen)
            addErr(sens, GST.Repl(nTooLong, sValName, sVal.Length.ToString(), maxLen.ToString()));
    }
    private void invCharCheck (string sVal, string sValName, char[] arrInvChars, aSensor sens)
    {
        // Adds one message per field, however many bad chars the value has; the message lists the
        // whole forbidden set through GST.showChars.
        if (arrInvChars.Any(c => sVal.Contains(c)))
            addErr(sens, GST.Repl(nInvChars, sValName, sVal, arrInvChars.Length.ToString(), GST.showChars(arrInvChars)));
    }
    private void invCharFileNameCheck (string sFullFn, string sValName, aSensor sens)
    {
        // Splits the value into path and file name, so each part is checked against its own set of
        // invalid chars, with a prefix saying which part failed.
        GST.myGetFileAndPathname(sFullFn, out var path, out var fn);
        invCharCheck(path, nPathIn + sValName, GST.invalidPathChars, sens);
        invCharCheck(fn, nFilenameIn + sValName, GST.invalidFileChars, sens);
    }

    /// <summary>
    /// Check whether the given value lies within the range for the relevant type of sensor.
    /// </summary>
    private void limCheck (float val, string sValName, string loHi, aSensor sens)
    {
        // The bounds come from the sensor's SCPort, so the value of SCPort decides which limits
        // apply.
        float l, h;
        GetLowestHighestValForPort(sens.SCPort, out l, out h);
        // An empty loHi checks both ends and gives one range message. "lo" reports a value that is
        // too low and returns; otherwise it still checks the upper end. Any other value, such as
        // "hi", checks only the upper end. Example with SCPort 9 (-40..80): LoLimitDeg -50 gives
        // nTooLow, while HiLimitDeg -50 passes.
        if (string.IsNullOrEmpty(loHi))
        {
            if (val < l || val > h)
                addErr(sens, GST.Repl(nInvRange, sValName, enFmt(val), enFmt(l), enFmt(h), scxPort2Str(sens.SCPort)));
        }
        else
        {
            if (loHi == "lo" && val < l)
            {
                addErr(sens, GST.Repl(nTooLow, sValName, enFmt(val), enFmt(l), scxPort2Str(sens.SCPort)));
                return;
            }
            if (val > h)
                addErr(sens, GST.Repl(nTooHigh, sValName, enFmt(val), enFmt(h), scxPort2Str(sens.SCPort)));
        }
    }

    /// <summary>
    /// Verify the sensor data read from disk and return a list of error messages for this sensor.
    /// </summary>
    public List<string> VerifySensData(aSensor sens)
    {
        // A new list for each call; the check helpers append to this field, so they give sensible
        // results only when called from inside VerifySensData.
        lstErr = new List<string>();

        try
        {
            if (sens.Label == null)
                addErr(sens, GST.Repl(nIsMiss, "Label"));
            else
            {
                lenCheck(sens.Label, "Label", cMaxLblLoc, sens);
                invCharCheck(sens.Label, "Label", arrLabelAndLocNOTvalid, sens);
            }
            // This and each later null string field gets nIsMiss, and its other checks are
            // skipped; strings from ReadAll are never null, so this matters for sensors built in
            // memory.
            if (sens.Location == null)
            {
                addErr(sens, GST.Repl(nIsMiss, "Location"));
            }
            else
            {
                lenCheck(sens.Location, "Location", cMaxLblLoc, sens);
                invCharCheck(sens.Location, "Location", arrLabelAndLocNOTvalid, sens);
            }
            byt01Check(sens.ParticipateInPoll, "ParticipateInPoll", sens);
            byt01Check(sens.TgFileOut, "TgFileOut", sens);

            if (sens.IPAddr == null)
                addErr(sens, GST.Repl(nIsMiss, "IPAddr"));
            else
            {
                lenCheck(sens.IPAddr, "IPAddr", cMaxIPAddr, sens);
                // GST.isValidIPV4 can return a different text through the ref argument. When it
                // accepts the value, that text replaces sens.IPAddr, so verification can change
                // the sensor it checks.
                string strIP_OrHost = sens.IPAddr;
                if (GST.isValidIPV4(sens.IPAddr, ref strIP_OrHost))
                    sens.IPAddr = strIP_OrHost;
                else
                    addErr(sens, GST.Repl(nNoValidIP, "IPAddr", sens.IPAddr));
            }
            byt01Check(sens.HostNotIP, "HostNotIP", sens);
            if (sens.HostName == null)
                addErr(sens, GST.Repl(nIsMiss, "HostName"));
            else
            {
                lenCheck(sens.HostName, "HostName", cMaxHostNm, sens);
            }

            // DynPort must lie in 80..89, so a zero byte from a blank record fails here.
            if (!en80to89.Contains(sens.DynPort)) // 80, 81, ..., 89
                addErr(sens, GST.Repl(nxyErr, "DynPort", "80..89", sens.DynPort.ToString()));
            if (!en0to21.Contains(sens.SCPort)) // 0, 1, ..., 21
                addErr(sens, GST.Repl(nxyErr, "SCPort", "0..21", sens.SCPort.ToString()));
            if (!en1to99.Contains(sens.Timeout)) // 1, 2, ..., 99
                addErr(sens, GST.Repl(nxyErr, "Timeout", "1..99", sens.Timeout.ToString()));

            if (sens.ACUnit == null)
                addErr(sens, GST.Repl(nIsMiss, "ACUnit"));
            else
            {
                lenCheck(sens.ACUnit, "ACUnit", cMaxACUnit, sens);
                invCharCheck(sens.ACUnit, "ACUnit", arrACUnitNOTvalid, sens);
            }

            byt01Check(sens.IsSwitch, "IsSwitch", sens);
            byt01Check(sens.MaintPlug, "MaintPlug", sens);
            byt01Check(sens.AlarmChanR1, "AlarmChanR1", sens);
            byt01Check(sens.AlarmChanR2, "AlarmChanR2", sens);
            // Both flags set to 1 is a separate error, added on top of the 0/1 checks.
            if (sens.AlarmChanR1 == 1 && sens.AlarmChanR2 == 1)
                addErr(sens, nR1andR2);
            byt01Check(sens.AlarmChanNO, "AlarmChanNO", sens);
            if (sens.Description == null)
                addErr(sens, GST.Repl(nIsMiss, "Description"));
            else
            {
                lenCheck(sens.Description, "Description", cMaxDescr, sens);
            }

            // LO:
            byt01Check(sens.LoLimitPopUp, "LoLimitPopUp", sens);
            byt01Check(sens.LoLimitMail, "LoLimitMail", sens);
            // Each limit is checked against the range of the sensor type; the order of LoLimitDeg
            // and HiLimitDeg is checked at the end.
            limCheck(sens.LoLimitDeg, "LoLimitDeg", "lo", sens);
            byt02Check(sens.LoLimitSound, "LoLimitSound", sens);
            if (sens.LoLimitSoundFile == null)
            {
                addErr(sens, GST.Repl(nIsMiss, "LoLimitSoundFile"));
            }
            else
            {
                lenCheck(sens.LoLimitSoundFile, "LoLimitSoundFile", cMaxPath, sens);
                invCharFileNameCheck(sens.LoLimitSoundFile, "LoLimitSoundFile", sens);
            }
            if (!en0to99.Contains(sens.LoLimitTrials)) // 0, 1, ..., 99
                addErr(sens, GST.Repl(nxyErr, "LoLimitTrials", "1..99", sens.LoLimitTrials.ToString()));
            byt01Check(sens.LoLimitSerMode, "LoLimitSerMode", sens);
            byt01Check(sens.LoLimitEvtMode, "LoLimitEvtMode", sens);
            byt01Check(sens.LoLimitEvtMail, "LoLimitEvtMail", sens);

            // HI:
            byt01Check(sens.HiLimitPopUp, "HiLimitPopUp", sens);
            byt01Check(sens.HiLimitMail, "HiLimitMail", sens);
            limCheck(sens.HiLimitDeg, "HiLimitDeg", "hi", sens);
            byt02Check(sens.HiLimitSound, "HiLimitSound", sens);
            if (sens.HiLimitSoundFile == null)
            {
                addErr(sens, GST.Repl(nIsMiss, "HiLimitSoundFile"));
            }
            else
            {
                lenCheck(sens.HiLimitSoundFile, "HiLimitSoundFile", cMaxPath, sens);
                invCharFileNameCheck(sens.HiLimitSoundFile, "HiLimitSoundFile", sens);
            }
            if (!en0to99.Contains(sens.HiLimitTrials)) // 0, 1, ..., 99
                addErr(sens, GST.Repl(nxyErr, "HiLimitTrials", "1..99", sens.HiLimitTrials.ToString()));
            byt01Check(sens.HiLimitSerMode, "HiLimitSerMode", sens);
            byt01Check(sens.HiLimitEvtMode, "HiLimitEvtMode", sens);
            byt01Check(sens.HiLimitEvtMail, "HiLimitEvtMail", sens);


            // NonAlarmHours:
            if (sens.arrNonAlarm == null)
                addErr(sens, GST.Repl(nIsMiss, "arrNonAlarm"));
            else if (sens.arrNonAlarm.Length > cMaxNonAlarm)
                addErr(sens, GST.Repl(nTooLong, "arrNonAlarm", sens.arrNonAlarm.Length.ToString(), cMaxNonAlarm.ToString()));

            // Mail:
            if (sens.MailToName == null)
                addErr(sens, GST.Repl(nIsMiss, "MailToName"));
            else
            {
                lenCheck(sens.MailToName, "MailToName", cMaxMail, sens);
            }

            if (sens.MailToMail == null)
                addErr(sens, GST.Repl(nIsMiss, "MailToMail"));
            else
            {
                lenCheck(sens.MailToMail, "MailToMail", cMaxMail, sens);
            }
            if (sens.MailCcName == null)
                addErr(sens, GST.Repl(nIsMiss, "MailCcName"));
            else
            {
                lenCheck(sens.MailCcName, "MailCcName", cMaxMail, sens);
            }

            if (sens.MailCcMail == null)
                addErr(sens, GST.Repl(nIsMiss, "MailCcMail"));
            else
            {
                lenCheck(sens.MailCcMail, "MailCcMail", cMaxMail, sens);
            }

            // OwnSubject:
            byt01Check(sens.UseOwnSubj, "UseOwnSubj", sens);
            if (sens.OwnSubj == null)
                addErr(sens, GST.Repl(nIsMiss, "OwnSubj"));
            else
            {
                lenCheck(sens.OwnSubj, "OwnSubj", cMaxFifty, sens);
            }

            // OwnBody:
            byt01Check(sens.UseOwnBody, "UseOwnBody", sens);
            if (sens.OwnBody == null)
                addErr(sens, GST.Repl(nIsMiss, "OwnBody"));
            else
            {
                lenCheck(sens.OwnBody, "OwnBody", cMaxOwnBody, sens);
            }

            // AOF:
            byt01Check(sens.UseAOF, "UseAOF", sens);
            byt01Check(sens.AOFPopUp, "AOFPopUp", sens);
            byt01Check(sens.AOFMail, "AOFMail", sens);
            byt02Check(sens.AOFSound, "AOFSound", sens);
            if (sens.AOFSoundFile == null)
            {
                addErr(sens, GST.Repl(nIsMiss, "AOFSoundFile"));
            }
            else
            {
                lenCheck(sens.AOFSoundFile, "AOFSoundFile", cMaxPath, sens);
                invCharFileNameCheck(sens.AOFSoundFile, "AOFSoundFile", sens);
            }
            byt01Check(sens.AOFUseSensMissText, "AOFUseSensMissText", sens);
            if (sens.AOFSensMissText == null)
                addErr(sens, GST.Repl(nIsMiss, "AOFSensMissText"));
            else
            {
                lenCheck(sens.AOFSensMissText, "AOFSensMissText", cMaxSensMiss, sens);
            }

            // CAM:
            byt01Check(sens.UseCAM, "UseCAM", sens);
            byt01Check(sens.CAMexecFile, "CAMexecFile", sens);
            if (sens.CAMFile == null)
                addErr(sens, GST.Repl(nIsMiss, "CAMFile"));
            else
            {
                lenCheck(sens.CAMFile, "CAMFile", cMaxPath, sens);
                invCharFileNameCheck(sens.CAMFile, "CAMFile", sens);
            }

            if (sens.CAMParas == null)
                addErr(sens, GST.Repl(nIsMiss, "CAMParas"));
            else
            {
                lenCheck(sens.CAMParas, "CAMParas", cMaxFifty, sens);
            }
            byt01Check(sens.CAMAppdTGParas, "CAMAppdTGParas", sens);
            byt01Check(sens.CAMexecRelIF, "CAMexecRelIF", sens);
            // 1, 2, ..., 16
            if (!en1to16.Contains(sens.CAMRelIFCOM))
                addErr(sens, GST.Repl(nxyErr, "CAMRelIFCOM", "1..16", sens.CAMRelIFCOM.ToString()));
            // 1, 2, ..., 8
            if (!en1to8.Contains(sens.CAMRelIFRel))
                addErr(sens, GST.Repl(nxyErr, "CAMRelIFRel", "1..8", sens.CAMRelIFRel.ToString()));
            // 0, 1, 2, 3 (disable, NO, NC, Pulse)
            if (!en0to3.Contains(sens.CAMRelIFMode))
                addErr(sens, GST.Repl(nxyErr, "CAMRelIFMode", "0..3", sens.CAMRelIFMode.ToString()));
            byt01Check(sens.CAMexecNetIO, "CAMexecNetIO", sens);
            // 1, 2, ..., 16
            if (!en1to16.Contains(sens.CAMNetIOno))
                addErr(sens, GST.Repl(nxyErr, "CAMNetIOno", "1..16", sens.CAMNetIOno.ToString()));
            // 1, 2, ..., 15
            if (!en1to15.Contains(sens.CAMNetIOout))
                addErr(sens, GST.Repl(nxyErr, "CAMNetIOout", "1..15", sens.CAMNetIOout.ToString()));
            // 0, 1, 2 (Disable=immer, ScriptHigh, ScriptLow)
            if (!en0to2.Contains(sens.CAMNetIOMode))
                addErr(sens, GST.Repl(nxyErr, "CAMNetIOMode", "0..2", sens.CAMNetIOMode.ToString()));
            // 0..7
            if (!en0to7.Contains(sens.CAMexec))
                addErr(sens, GST.Repl(nxyErr, "CAMexec", "0..7", sens.CAMexec.ToString()));

            // Calib:
            byt01Check(sens.CalEnable, "CalEnable", sens);
            byt01Check(sens.CalMode, "CalMode", sens);
            // An empty loHi means every calibration value must lie within both bounds of the
            // sensor type's range.
            limCheck(sens.CalT1Meas, "CalT1Meas", "", sens);
            limCheck(sens.CalT1Ref, "CalT1Ref", "", sens);
            limCheck(sens.CalT2Meas, "CalT2Meas", "", sens);
            limCheck(sens.CalT2Ref, "CalT2Ref", "", sens);
            limCheck(sens.CalSampleMeas, "CalSampleMeas", "", sens);

            // Equal limits pass; only a lower limit strictly above the upper one is an error, e.g.
            // 30.0 with 25.0.
            if (sens.LoLimitDeg > sens.HiLimitDeg)
            {
                addErr(sens, GST.Repl(nLoGreaterHi, enFmt(sens.LoLimitDeg), enFmt(sens.HiLimitDeg)));
            }
        }
        catch (Exception e)
        {
            // Any exception ends the checks for this sensor; the messages already gathered are
            // still returned, with this one added.
            addErr(sens, "!Exception in VerifySensData(): " + GST.msgEx(e));
        }
        return lstErr;
    }
    #endregion

    #region WriteScx

    /// <summary>Save all sensors to the disk.</summary>
    /// <param name="dictSens">Use dictionary items from the dictionary rather than the current internal list.</param>
    /// <returns>String.Empty on success, otherwise an error message.</returns>
    public string WriteAll(Dictionary<string, aSensor> dictSens = null)
    {
        // By default allSensors is written; a caller may pass another dictionary, such as one from
        // copyAllSensors.
        if (dictSens == null) dictSens = allSensors;
        if (dictSens.Count == 0)
            return "clsSCX: No sensors, nothing to write, did you use ReadAll() in the first place?";
        // initBinW opens with FileMode.Open, so the file must already exist. Writing starts at
        // offset 0, and the file is cut after the last record, so that fewer records than the file
        // held leave no old ones behind.
        initBinW();
        try
        {
            // Records are written back to back in the dictionary's enumeration order. posInSCX is
            // not consulted, so the file positions follow that order.
            foreach (var sensItem in dictSens)
            {
                WriteOneCore(sensItem.Value);
            }
            fs.SetLength(fs.Position);
        }
        finally { closeBinW(); }
        return string.Empty;
    }

    /// <summary>Save one given sensor to the disk.</summary>
    public void WriteOneCore(aSensor aRec, Encoding denc = null)
    {
        // Encoding.Default turns each padded string into bytes; with a single-byte code page each
        // field takes exactly its width, which keeps the record at 3000 bytes.
        Encoding encWin = Encoding.Default;

        // Overlong values are cut inside aRec itself, so writing also changes the sensor in
        // memory. A null string property throws at .Length and leaves a partial record in the
        // file.
        if (aRec.Label.Length > cMaxLblLoc)
            aRec.Label = aRec.Label.Substring(0, cMaxLblLoc);
        // PadRight fills with spaces up to the width, and ReadAll's TrimEnd(' ') removes them
        // again; e.g. "Lab" is written as "Lab" followed by 27 spaces.
        binW.Write(encWin.GetBytes(aRec.Label.PadRight(cMaxLblLoc, ' ')));

        if (aRec.Location.Length > cMaxLblLoc)
            aRec.Location = aRec.Location.Substring(0, cMaxLblLoc);
        binW.Write(encWin.GetBytes(aRec.Location.PadRight(cMaxLblLoc, ' ')));

        if (aRec.Description.Length > cMaxDescr)
            aRec.Description = aRec.Description.Substring(0, cMaxDescr);
        binW.Write(encWin.GetBytes(aRec.Description.PadRight(cMaxDescr, ' ')));

        if (aRec.IPAddr.Length > cMaxIPAddr)
            aRec.IPAddr = aRec.IPAddr.Substring(0, cMaxIPAddr);
        binW.Write(encWin.GetBytes(aRec.IPAddr.PadRight(cMaxIPAddr, ' ')));

        // Byte fields are written as single bytes in the order in which ReadAll reads them.
        binW.Write(aRec.SCPort);
        binW.Write(aRec.MaintPlug);
        binW.Write(aRec.AlarmChanR1);
        binW.Write(aRec.AlarmChanR2);
        binW.Write(aRec.Timeout);
        // BinaryWriter.Write(char[], index, count) encodes the chars with the writer's encoding;
        // 'R' takes one byte, so 3 chars fill 3 bytes.
        binW.Write(arrReserved, 0, 3); // 3 bytes
        binW.Write(aRec.ParticipateInPoll);
        binW.Write(aRec.DynPort);
        binW.Write(aRec.TgFileOut);
        binW.Write(aRec.IsSwitch);
        binW.Write(aRec.CalEnable);
        binW.Write(aRec.CalMode);

        if (aRec.MailToName.Length > cMaxMail)
            aRec.MailToName = aRec.MailToName.Substring(0, cMaxMail);
        binW.Write(encWin.GetBytes(aRec.MailToName.PadRight(cMaxMail, ' ')));

        if (aRec.MailToMail.Length > cMaxMail)
            aRec.MailToMail = aRec.MailToMail.Substring(0, cMaxMail);
        binW.Write(encWin.GetBytes(aRec.MailToMail.PadRight(cMaxMail, ' ')));

        if (aRec.MailCcName.Length > cMaxMail)
            aRec.MailCcName = aRec.MailCcName.Substring(0, cMaxMail);
        binW.Write(encWin.GetBytes(aRec.MailCcName.PadRight(cMaxMail, ' ')));

        if (aRec.MailCcMail.Length > cMaxMail)
            aRec.MailCcMail = aRec.MailCcMail.Substring(0, cMaxMail);
        binW.Write(encWin.GetBytes(aRec.MailCcMail.PadRight(cMaxMail, ' ')));

        // Floats are written as 4-byte singles, matching ReadSingle in ReadAll.
        binW.Write(aRec.CalT1Meas);
        binW.Write(aRec.LoLimitDeg);
        binW.Write(aRec.LoLimitTrials);
        binW.Write(arrReserved, 0, 3); // 3 bytes
        binW.Write(aRec.LoLimitSerMode);
        binW.Write(aRec.AlarmChanNO);
        binW.Write(aRec.LoLimitEvtMode);
        binW.Write(arrReserved, 0, 1); // 1 byte
        binW.Write(aRec.LoLimitSound);
        binW.Write(arrReserved, 0, 1); // 1 byte

        if (aRec.LoLimitSoundFile.Length > cMaxPath)
            aRec.LoLimitSoundFile = aRec.LoLimitSoundFile.Substring(0, cMaxPath);
        binW.Write(encWin.GetBytes(aRec.LoLimitSoundFile.PadRight(cMaxPath, ' ')));

        binW.Write(aRec.LoLimitMail);
        binW.Write(aRec.LoLimitEvtMail);
        binW.Write(aRec.LoLimitPopUp);
        binW.Write(arrReserved, 0, 1); // 1 byte
        binW.Write(aRec.HiLimitDeg);
        binW.Write(aRec.HiLimitTrials);
        binW.Write(arrReserved, 0, 3); // 3 bytes
        binW.Write(aRec.HiLimitSerMode);
        binW.Write(arrReserved, 0, 1); // 1 byte
        binW.Write(aRec.HiLimitEvtMode);
        binW.Write(arrReserved, 0, 1); // 1 byte
        binW.Write(aRec.HiLimitSound);
        binW.Write(arrReserved, 0, 1); // 1 byte

        if (aRec.HiLimitSoundFile.Length > cMaxPath)
            aRec.HiLimitSoundFile = aRec.HiLimitSoundFile.Substring(0, cMaxPath);
        binW.Write(encWin.GetBytes(aRec.HiLimitSoundFile.PadRight(cMaxPath, ' ')));

        binW.Write(aRec.HiLimitMail);
        binW.Write(aRec.HiLimitEvtMail);
        binW.Write(aRec.HiLimitPopUp);
        binW.Write(arrReserved, 0, 1); // 1 byte
        binW.Write(aRec.UseOwnSubj);
        binW.Write(arrReserved, 0, 1); // 1 byte

        if (aRec.OwnSubj.Length > cMaxFifty)
            aRec.OwnSubj = aRec.OwnSubj.Substring(0, cMaxFifty);
        binW.Write(encWin.GetBytes(aRec.OwnSubj.PadRight(cMaxFifty, ' ')));

        binW.Write(aRec.UseOwnBody);
        binW.Write(arrReserved, 0, 1); // 1 byte

        if (aRec.OwnBody.Length > cMaxOwnBody)
            aRec.OwnBody = aRec.OwnBody.Substring(0, cMaxOwnBody);
        binW.Write(encWin.GetBytes(aRec.OwnBody.PadRight(cMaxOwnBody, ' ')));

        binW.Write(aRec.UseAOF);
        binW.Write(arrReserved, 0, 1); // 1 byte
        binW.Write(aRec.AOFPopUp);
        binW.Write(aRec.CAMexecNetIO);
        binW.Write(aRec.AOFMail);
        binW.Write(aRec.CAMNetIOno);
        binW.Write(aRec.AOFSound);
        binW.Write(aRec.CAMNetIOMode);

        if (aRec.AOFSoundFile.Length > cMaxPath)
            aRec.AOFSoundFile = aRec.AOFSoundFile.Substring(0, cMaxPath);
        binW.Write(encWin.GetBytes(aRec.AOFSoundFile.PadRight(cMaxPath, ' ')));

        binW.Write(aRec.UseCAM);
        binW.Write(aRec.CAMRelIFRel);

        if (aRec.CAMFile.Length > cMaxPath)
            aRec.CAMFile = aRec.CAMFile.Substring(0, cMaxPath);
        binW.Write(encWin.GetBytes(aRec.CAMFile.PadRight(cMaxPath, ' ')));
        if (aRec.CAMParas.Length > cMaxFifty)
            aRec.CAMParas = aRec.CAMParas.Substring(0, cMaxFifty);
        binW.Write(encWin.GetBytes(aRec.CAMParas.PadRight(cMaxFifty, ' ')));
        binW.Write(aRec.CAMAppdTGParas);
        binW.Write(aRec.CAMexecFile);
        binW.Write(aRec.CAMexec);
        binW.Write(aRec.CAMexecRelIF);
        binW.Write(aRec.AOFUseSensMissText);

        binW.Write(aRec.CAMRelIFMode);
        if (aRec.AOFSensMissText.Length > cMaxSensMiss)
            aRec.AOFSensMissText = aRec.AOFSensMissText.Substring(0, cMaxSensMiss);
        binW.Write(encWin.GetBytes(aRec.AOFSensMissText.PadRight(cMaxSensMiss, ' ')));
        binW.Write(aRec.HostNotIP);
        binW.Write(aRec.CAMNetIOout);
        if (aRec.HostName.Length > cMaxHostNm)
            aRec.HostName = aRec.HostName.Substring(0, cMaxHostNm);
        binW.Write(encWin.GetBytes(aRec.HostName.PadRight(cMaxHostNm, ' ')));
        binW.Write(aRec.CalT1Ref);
        binW.Write(aRec.CalT2Meas);
        binW.Write(aRec.CalT2Ref);
        binW.Write(aRec.CalSampleMeas);
        // Written at its actual length; only a 42-byte array keeps the record at TGscxRecSize.
        binW.Write(aRec.arrNonAlarm); // [42]
        if (aRec.ACUnit.Length > cMaxACUnit)
            aRec.ACUnit = aRec.ACUnit.Substring(0, cMaxACUnit);
        binW.Write(encWin.GetBytes(aRec.ACUnit.PadRight(cMaxACUnit, ' ')));
        binW.Write(aRec.CAMRelIFCOM);
        // Fills the reserved tail, after which the version chars close the record.
        binW.Write(arrReserved, 0, 66); // 66 bytes

        // Always the writer's own version, whatever aRec.scxVersion holds.
        binW.Write(encWin.GetBytes(cScxVersion));
    }


    // Binary I/O - one record per block
    public void initBinW()
    {
        // Opens for writing only. FileShare.ReadWrite lets other readers and writers keep the file
        // open at the same time. Pair each call with closeBinW.
        fs = new FileStream(fnSCX, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
        binW = new BinaryWriter(fs);
    }

    /// <summary>Close the BinW interface.</summary>
    public void closeBinW()
    {
        // Closes the writer and then the stream; WriteAll calls this in finally, so the file is
        // released even when a write throws.
        binW.Close();
        fs.Close();
    }

    #endregion WriteScx

    #region advancedFunctions

    /// <summary>
    /// Get sensor by its label (name).
    /// </summary>
    /// <param name="lbl">Sensor label</param>
    /// <param name="dictSens">Optional: If passed this is the dictionary to use.</param>
    /// <seealso cref="ReadAll"/>
    public aSensor GetSensorByLabel(string lbl, Dictionary<string, aSensor> dictSens = null)
    {
        // The lookup uses the dictionary's own comparer; for allSensors and for results of
        // copyAllSensors, that comparer ignores case.
        if (dictSens == null) dictSens = allSensors;
        aSensor resSens;
        if (dictSens.TryGetValue(lbl, out resSens))
            return resSens;

        // A miss only traces and returns null; a null lbl makes TryGetValue throw
        // ArgumentNullException.
        Trace.WriteLine(GST.Repl(nSensNF, lbl));
        return null;
    }

    /// <summary>
    /// Get sensor by its position/number in scx.
    /// </summary>
    /// <param name="no">The sensor number. Must be >0.</param>
    /// <param name="errMsg">Error message, empty on success.</param>
    /// <param name="dictSens">Optional: If passed this is the dictionary to use.</param>
    /// <returns>The sensor in position "no" or null on error.</returns>
    public aSensor GetSensorByNumber(int no, out string errMsg, Dictionary<string, aSensor> dictSens = null)
    {
        if (dictSens == null) dictSens = allSensors;

        // The count check comes first. With 3 sensors, no = 5 gives nGetByNumToHi and no = 0 gives
        // nGetByNum0.
        if (no > dictSens.Count)
        {
            errMsg = GST.Repl(nGetByNumToHi, no.ToString(), dictSens.Count.ToString());
            return null;
        }
        if (no < 1)
        {
            errMsg = nGetByNum0;
            return null;
        }

        // Linear search on posInSCX. A number within Count can still miss when the positions in
        // the dictionary have gaps, e.g. after a sensor was removed.
        foreach (var sItem in dictSens)
        {
            if (sItem.Value.posInSCX == no)
            {
                errMsg = String.Empty;
                return sItem.Value;
            }
        }
        // Not found:
        errMsg = GST.Repl(nGetByNumNf, no.ToString());
        return null;
    }

    /// <summary>
    /// Get data from the sensor via status channel, i.e. MAC, IP, model, hardware and software version.
    /// </summary>
    /// <param name="sensor">The sensor to query.</param>
    /// <param name="errTxt">Error message, empty on success.</param>
    public void GetUDPdata(aSensor sensor, out string errTxt)
    {
        // Built locally and assigned to the sensor only after every field is parsed, so a failure
        // leaves sensor.udpData as it was.
        var udpDat = new UDPdata();
        try
        {
            errTxt = string.Empty;

            // IPAddress.Parse throws FormatException when IPAddr is not a numeric address, e.g. a
            // host name; the catch reports it in errTxt.
            var ipep = new IPEndPoint(IPAddress.Parse(sensor.IPAddr), 8513);
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            // The request is this fixed ASCII text, sent as one datagram.
            var bytesToSend = Encoding.ASCII.GetBytes("Version 1.03");
            // Timeout is in seconds, e.g. 5 gives 5000 ms; a Timeout of 0 sets ReceiveTimeout to
            // 0, which makes the socket wait without limit.
            socket.ReceiveTimeout = sensor.Timeout * 1000;
            socket.SendTo(bytesToSend, bytesToSend.Length, SocketFlags.None, ipep);
            EndPoint remoteEp = new IPEndPoint(IPAddress.Parse(sensor.IPAddr), 8513);

            // The send buffer is replaced by a 1024-byte receive buffer; bytes past the received
            // length stay zero.
            bytesToSend = new byte[1024];
            socket.ReceiveFrom(bytesToSend, ref remoteEp);
            socket.Close();

            // The hex string has two digits per byte, so the hex offsets below are twice the byte
            // offsets: hex 0xC0 is byte 0x60 and hex 0x1B0 is byte 0xD8.
            var hex = BitConverter.ToString(bytesToSend).Replace("-", string.Empty);

            var numMac = new byte[6];
            // Six bytes starting at offset 0x104, formatted by BitConverter as hex pairs joined by
            // dashes.
            Array.Copy(bytesToSend, 0x104, numMac, 0, 6);
            udpDat.MAC = BitConverter.ToString(numMac);

            var ipB = string.Empty;
            for (var i = 0x10D; i >= 0x10A; i--)
                ipB += bytesToSend[i] + ".";
            udpDat.IP = ipB.Trim('.');

            var stkfile = string.Empty;
            // Collects the hex pairs of bytes 0x65 down to 0x60, reversing their order before the
            // 12 hex digits are parsed as one number.
            for (var i = 0xCA; i >= 0xC0; i -= 2)
                stkfile += hex.Substring(i, 2);

            stkfile = Convert.ToInt64(stkfile, 16).ToString();
            // Takes 5 decimal digits starting at index 7; a number with fewer than 12 digits makes
            // Substring throw, which is reported through errTxt.
            udpDat.TGModel = stkfile.Substring(7, 5);

            var hardware = string.Empty;
            // The same reversal for bytes 0x21 and 0x20, giving a 16-bit value printed in decimal.
            for (var i = 0x42; i >= 0x40; i -= 2)
                hardware += hex.Substring(i, 2);

            udpDat.BaseHW = Convert.ToInt64(hardware, 16).ToString();
            // Single bytes at 0xD8 and 0xDA, joined as "major.minor", e.g. 1 and 3 give "1.3".
            var major = Convert.ToInt32(hex.Substring(0x1B0, 2), 16);
            var minor = Convert.ToInt32(hex.Substring(0x1B4, 2), 16);
            udpDat.IOSW = major + "." + minor;
        }
        catch (Exception e)
        {
            // Any socket, parse or range failure ends here, including a receive timeout.
            errTxt = GST.msgEx(e);
            return;
        }

        sensor.udpData = udpDat;
    }

    /// <summary>
    /// Map SCx port to index for the http get single command.
    /// </summary>
    public string MapPortForHTTPgetSingle(int scxPort)
    {
        // Returns the index text for the single-value HTTP request, or empty where that request
        // has no index: 9..14, 18 and anything outside 0..21. Examples: 0 and 1 both give "1", 5
        // gives "5", 16 gives "2" and 20 gives "2".
        switch (scxPort)
        {
            case 0:
            case 1:
                return "1";

            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8: // SC8 port3 - port8
                return scxPort.ToString();

            // 9... are not available with "single"
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:  // HC1/1.2, HR1/3.4, sim.txt file "9...14/1 2 3 4 s 5"
                return string.Empty;

            case 15:
            case 16:
            case 17: // AC2
                return (scxPort - 14).ToString();

            case 18: // TextFile:
                return string.Empty;

            case 19:
            case 20:
            case 21:
                return (scxPort - 18).ToString();
        }
        return string.Empty;
    }

    public string scxPort2Str(int scxPort)
    {
        // Display text for an SCPort value, in German when lng is "de". Unknown values return
        // empty, and limCheck then puts that empty text into its messages.
        switch (scxPort)
        {
            // GUI("SC1", "SC2", "SC8 Port3", "SC8 Port4", "SC8 Port5","SC8 Port6","SC8 Port7","SC8 Port8")
            case 0:
                return "SC1";
            case 1:
                return lng == "de" ? "SC2 oder SC8 Port1" : "SC2 or SC8 Port1";
            case 2:
                return lng == "de" ? "SC2 oder SC8 Port2" : "SC2 or SC8 Port2";
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                return "SC8 Port" + scxPort;
            // GUI("HC1 Temp.", "HC1 Hum.", "HR1 Temp.", "HR1 Hum.","Sim. File Temp.","Sim. File Hum.")
            case 9:
                return lng == "de" ? "HC1 Temperatur" : "HC1 Temperature";
            case 10:
                return lng == "de" ? "HC1 Feuchte" : "HC1 Humidity";
            case 11:
                return lng == "de" ? "HR1 Temperatur" : "HR1 Temperature";
            case 12:
                return lng == "de" ? "HR1 Feuchte" : "HR1 Humidity";
            case 13:
                return lng == "de" ? "Simulationsdatei Temper." : "Simulation file Temperature";
            case 14:
                return lng == "de" ? "Simulationsdatei Feuchte" : "Simulation file Humidity";
            // GUI("AC2 Port1", "AC2 Port2", "AC2 /single3")
            case 15:
                return "AC2 Port1";
            case 16:
                return "AC2 Port2";
            case 17:
                return "AC2 /single3";
            // GUI("Text file")
            case 18:
                return lng == "de" ? "Textdatei" : "Text file";
            // GUI("HM1/HF1 Temp.", "HM1/HF1 Hum.", "HM1 Atm.Lufd.")
            case 19:
                return lng == "de" ? "HM1/HF1 Temperatur" : "HM1/HF1 Temperature";
            case 20:
                return lng == "de" ? "HM1/HF1 Feuchte" : "HM1/HF1 Humidity";
            case 21:
                return lng == "de" ? "HM1 Atmosph. Luftdruck" : "HM1 Atmospheric pressure";
        }

        return string.Empty;
    }

    /// <summary>
    /// Convert a string of scxPort as shown in SCxGui as NLS text and log files (tglogger.txt) to index
    /// of scxPort for SCX and all REST access.
    /// </summary>
    /// <remarks>
    /// If a language is added, e.g. Spanish, the function must be adapted!
    /// </remarks>
    public int scxPortStrToIdx(string scxPort)
    {
        // Matches by prefix against the English or German texts from scxPort2Str. Examples: "SC8
        // Port5" gives 5, "SC2 or SC8 Port1" gives 1 from its last char, "AC2 /single3" gives 3 +
        // 14 = 17 and "Sim. File Temp." gives 13.
        try
        {
            // Tested before the SC2/SC8 rule, whose last-char parse would give 1 for "SC1". A null
            // text, or a last char that is not a digit, throws inside the try and yields 0, and an
            // unmatched text yields 0 too, the same index as SC1.
            if (scxPort.StartsWith("SC1"))
                return 0;

            // GUI("SC1", "SC2", "SC8 Port3", "SC8 Port4", "SC8 Port5","SC8 Port6","SC8 Port7","SC8 Port8")
            if (scxPort.StartsWith("SC2") || scxPort.StartsWith("SC8"))
                return Convert.ToInt32(scxPort[scxPort.Length - 1].ToString());

            // GUI("HC1 Temp.", "HC1 Hum.", "HR1 Temp.", "HR1 Hum.","Sim. File Temp.","Sim. File Hum.")
            if (scxPort.StartsWith("HC1 Temp"))
                return 9;
            // The German "Feuchte" starts with F and the English "Humidity" starts with H.
            if (scxPort.StartsWith("HC1 F") || scxPort.StartsWith("HC1 H"))
                return 10;
            if (scxPort.StartsWith("HR1 Temp"))
                return 11;
            if (scxPort.StartsWith("HR1 F") || scxPort.StartsWith("HR1 H"))
                return 12;

            // Any Sim text without "Temp" counts as humidity.
            if (scxPort.StartsWith("Sim"))
                return scxPort.Contains("Temp") ? 13 : 14;

            // GUI("AC2 Port1", "AC2 Port2", "AC2 /single3")
            if (scxPort.StartsWith("AC"))
                return Convert.ToInt32(scxPort[scxPort.Length - 1].ToString()) + 14;

            // GUI("Text file")
            if (scxPort.StartsWith("Text"))
                return 18;

            // GUI("HM1/HF1 Temp.", "HM1/HF1 Hum.", "HM1 Atm.Lufd.")
            if (scxPort.StartsWith("HM"))
            {
                // "HM1/HF1 Temp ", "HM1/HF1 Hum. ", "HM1 Atm.Lufd."
                if (scxPort.Contains("Temp"))
                    return 19;
                // "Atmosph." and "Atmospheric" both contain "Atmo". Any other HM text returns
                // 20, the HM1/HF1 humidity index.
                if (scxPort.Contains("Atmo"))
                    return 21;

                return 20;
            }
        }
        catch (Exception)
        {
            // Should not be possible to get here...
            return 0;
        }
        // Not found:
        return 0;
    }

    public string getUnit(aSensor sens)
    {
        // Temperature ports give °C, humidity ports give %RH, 21 gives hPA, and 15..18 give the
        // sensor's own ACUnit; any other value gives empty.
        switch (sens.SCPort)
        {
            // SC2, SC8, HC1, HR1, sim.txt
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 11:
            case 13:
            case 19:
                return "°C";
            case 10:
            case 12:
            case 14:
            case 20:
                return "%RH";
            case 21:
                return "hPA";
            case 15:
            case 16:
            case 17:
            case 18:
                return sens.ACUnit;
        }
        return string.Empty;
    }

    /// <summary>
    /// Get lowest and highest possible value for the type of sensor.
    /// </summary>
    /// <remarks>
    /// CHANGE_ME: Whenever adding a new type of sensor, this function might have to be adapted.
    /// </remarks>
    public void GetLowestHighestValForPort(int scxPort, out float lowest, out float highest)
    {
        // Both out values are set on every path; port 18 and unknown ports get -10000..10000.
        // Examples: 21 gives 10..1100, and 19 gives -40..85.
        switch (scxPort)
        {
            // GUI("SC1", "SC2", "SC8 Port3", "SC8 Port4", "SC8 Port5","SC8 Port6","SC8 Port7","SC8 Port8")
            // GUI("HC1 Temp.", "HC1 Hum.", "HR1 Temp.", "HR1 Hum.","Sim. File Temp.","Sim. File Hum.")
            // scxports.hlp: 
            // 0..8           SC1, SC2, SC8 Port3, ..., SC8 Port8
            // 9              HC1 Temperatur
            // 10             HC1 Feuchte
            // 11             HR1 Temperatur
            // 12             HR1 Feuchte
            // 13             Simulationsdatei Temper.
            // 14             Simulationsdatei Feuchte
            // 19             HM1/HF1 Temperatur
            // 20             HM1/HF1 Feuchte
            // 21             HM1 Atmosph. Luftdruck
            //
            // 15,16,17,18    AC2-Port1, AC2-Port2, AC2-single3, Textdatei

            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                // All SC1, SC2 and SC8 ports 0..8 share this range.
                lowest = -200;
                highest = 650;
                break;

            case 9:
            case 11:
                lowest = -40;
                highest = 80;
                break;
            case 10:
            case 12:
            case 14:
            case 20:   // "historical" 0.1%RH resolution (anything above <=99.9 should be possible)
                lowest = 0;
                highest = 99.9F;
                break;

            case 13:
            case 15:
            case 16:
            case 17:
                lowest = -9999.9F; // historically
                highest = 9999.9F;
                break;
            case 19:
                lowest = -40;
                highest = 85;
                break;
            case 21:
                lowest = 10;
                highest = 1100;
                break;
            default:
                lowest = -10000;
                highest = 10000;
                break;
        }
    }

    /// <summary>
    /// Short text for the alarm output: empty when neither the switch nor a relay is set, the
    /// localized switch word when IsSwitch is 1, otherwise "Rel#" plus relay and contact. Example:
    /// R1 0, R2 1, NO 0 gives "Rel#2NC".
    /// </summary>
    public string swMode(aSensor sens)
    {
        if (sens.IsSwitch == 0 && sens.AlarmChanR1 == 0 && sens.AlarmChanR2 == 0) return string.Empty;
        if (sens.IsSwitch == 1) return nSwitch;
        var resVal = "Rel#";
        // Any AlarmChanR1 value other than 1 falls to relay 2.
        if (sens.AlarmChanR1 == 1)
            resVal += "1";
        else
            resVal += "2";
        if (sens.AlarmChanNO == 1)
            resVal += "NO";
        else
            resVal += "NC";
        return resVal;
    }

    /// <summary>
    /// Holds values taken from a log line, "n/a" until they are set. Because it lives in a field of
    /// aSensor, reflection-based copy and compare leave it out.
    /// </summary>
    public class clsTgcInfo
    {
        public string tgcLine = "n/a";      // tabbed line from TG log file (no \r\n)
        public string tgcDateTime = "n/a";
        /// <summary>
        /// Numeric form of tgcCurrValue; it starts at -11111 rather than "n/a".
        /// </summary>
        public float tgcCurrValueF = -11111;
        public string tgcCurrValue = "n/a";
        public string tgcStatSymbol = "n/a";
        public string tgcRetr = "n/a";

    public clsTgcInfo() {}
}

    /// <summary>Copy a dictionary of sensors, e.g. initial and current one.</summary>
    public Dictionary<string, aSensor> copyAllSensors()
    {
        // A new dictionary with the same case-insensitive key rule, so lookups in the copy behave
        // as they do in allSensors.
        var resVal = new Dictionary<string, aSensor>(StringComparer.OrdinalIgnoreCase); // sIP, sens.IPAddr
        foreach (var sens in allSensors)
        {
            // A fresh aSensor, so the copy gets a new tgcInfo and a null udpData.
            var sensNw = new aSensor();
            sensNw.posInSCX = sens.Value.posInSCX;
            // Copy all properties which are defined for SCX from one sensor to another (sensNw):
            for (var i = 0; i < propIdxCalSampleMeas; i++) // "CalSampleMeas" is the last one, that's "72"
            {
                // Copies sensProps[0..71], Label through CalSampleMeas, by reflection. Strings and
                // numbers end up equal, and arrNonAlarm ends up as the same array instance in both
                // sensors, so changing its bytes affects both.
                sensProps[i].SetValue(sensNw, sensProps[i].GetValue(sens.Value));
            }
            // posInSCX and scxVersion are fields outside sensProps, so they are copied by hand.
            sensNw.scxVersion = sens.Value.scxVersion;

            resVal.Add(sens.Key, sensNw);
        }
        return resVal;
    }

    /// <summary>
    /// Static, built from GST.invalidFileChars when the type initializes, with '.', '_' and ','
    /// added; Label and Location are checked against it.
    /// </summary>
    private static char[] arrLabelAndLocNOTvalid = GST.invalidFileChars.Concat(new[]
        {'.', '_', ','}).ToArray();

    /// <summary>
    /// Result of GetUDPdata; each value is a string formatted there.
    /// </summary>
    public class UDPdata
    {
        public string MAC;
        public string IP;
        public string TGModel;
        public string BaseHW;
        public string IOSW;
    }
    #endregion advancedFunctions

    #region DebugOnly

    /// <summary>
    /// Conditional("DEBUG") removes every call to dbgi from builds without the DEBUG symbol,
    /// including the evaluation of its argument.
    /// </summary>
    [Conditional("DEBUG")]
    private void dbgi(string s)
    {
    }

    /// <summary>
    /// Creates one tPropInf for each index 0..72 with nlsNm set to "n/a", which setNls overwrites
    /// later. Adding a key twice throws, so this runs only once, from the constructor.
    /// </summary>
    void initPrInf()
    {
        for (var i = 0; i < cPropCnt; i++) // 73 is the cPropCnt
        {
            var prInf = new tPropInf();
            prInf.idxProp = i;
            prInf.nlsNm = "n/a";
            // maxLen is set only for the fixed-width string fields, using the same widths as
            // ReadAll and WriteOneCore.
            switch (i)
            {
                case propIdxLabel:
                case propIdxLocation:
                    prInf.maxLen = cMaxLblLoc;
                    break;
                case propIdxIPAddress: prInf.maxLen = cMaxIPAddr; break;
                case propIdxHostName: prInf.maxLen = cMaxHostNm; break;
                case propIdxACUnit: prInf.maxLen = cMaxACUnit; break;
                case propIdxDescr: prInf.maxLen = cMaxDescr; break;
                case propIdxLoSndFile:
                case propIdxHiSndFile:
                case propIdxAOFSndFile:
                case propIdxCAMFile:
                    prInf.maxLen = cMaxPath; break;
                case propIdxMailToName:
                case propIdxMailToMail:
                case propIdxMailCcName:
                case propIdxMailCcMail:
                    prInf.maxLen = cMaxMail; break;
                case propIdxOwnSubj: // 42
                case propIdxCAMParas: // 55
                    prInf.maxLen = cMaxFifty; break;
                case propIdxOwnBody: prInf.maxLen = cMaxOwnBody; break; // 44
                case propIdxSensMissText: prInf.maxLen = cMaxSensMiss; break; // 51

                default:
                    prInf.maxLen = -1; // undefined so far
                    break;
            }
            dictPrInf.Add(i, prInf);
        }
    }

    /// <summary>
    /// Looks up every index, so it throws KeyNotFoundException if initPrInf has not filled
    /// dictPrInf.
    /// </summary>
    void dbgPrInf()
    {
        for (var i = 0; i < cPropCnt; i++)
        {
            var prInf = dictPrInf[i];
        }
    }

    /// <summary>
    /// Keyed 0..72 by idxProp; the capacity argument only sizes the dictionary in advance.
    /// </summary>
    public Dictionary<int, tPropInf> dictPrInf = new Dictionary<int, tPropInf>(cPropCnt);

    /// <summary>get properies of a sensor</summary>
    public PropertyInfo[] sensProps = new aSensor().GetType().GetProperties();
    /// <summary>List of property list indexes of floats (no further conversion needed when copy to scxPlain).</summary>
    public int[] propsFloat = { propIdxCalT1Meas, propIdxCalT1Ref, propIdxCalT2Meas, propIdxCalT2Ref, propIdxCalSampleMeas };
    /// <summary>List of property list indexes of elements which are 0 or 1 instead of No or Yes.</summary>
    /// <remarks>
    /// NLS not used to compare contents of dictionary!
    /// This may potentially change from TG version to TG version.
    /// </remarks>
    public int[] props01 =
    {
        3, 4, 6, 12, 13, 14, 15, 16, 18, 19,
        21, 24, 25, 26, 27, 28, 30, 33, 34, 35,
        41, 43, 45, 46, 47, 48, 50, 52, 53, 56,
        57, 61, 66
    };
    #endregion DebugOnly

    /// <summary>
    /// Adds two lines to lstRes when the text forms of a and b differ: first the name padded to 22
    /// columns with the old value and an arrow, then the new value indented by 22.
    /// </summary>
    void dbgChange(string propName, object a, object b, List<string> lstRes)
    {
        string strA = string.Empty;
        string strB = string.Empty;
        // If a is null, both strings stay empty and nothing is recorded; if only b is null, strA
        // is set and the pair is reported with an empty new value.
        try
        {
            // Byte arrays are compared by their Base64 text, so equal contents count as equal even
            // in different instances.
            if (a.GetType() == typeof(byte[]))
            {
                strA = Convert.ToBase64String((byte[])a);
                strB = Convert.ToBase64String((byte[])b);
            }
            else
            {
                // Line breaks become the four literal chars backslash, r, backslash, n, so each
                // value fits on one output line.
                strA = a.ToString().Replace(Environment.NewLine, @"\r\n");
                strB = b.ToString().Replace(Environment.NewLine, @"\r\n");
            }

        }
        catch (Exception)
        {
            // ignore
        }
        if (strA != strB)
        {
            var q = GST.quot(propName) + ": ";
            // The name column is 22 characters wide. A quoted name plus ": " longer than 22 makes
            // new string throw ArgumentOutOfRangeException.
            lstRes.Add(q + new string(' ', 22 - q.Length) + GST.br(strA) + " => " );
            lstRes.Add(new string(' ', 22) + GST.br(strB));
        }
    }

    /// <summary>
    /// Compare two sensors and return list of differences.
    /// </summary>
    public List<string> CompareSens(aSensor sensA, aSensor sensB)
    {
        var lstRes = new List<string>();
        lstRes.Clear();
        // Starts at Location, because Label is the dictionary key and is not compared. Name index
        // i pairs with property j = i - 1: i = 2 gives sensProps[1] (Location), and i = 72 gives
        // sensProps[71] (CalSampleMeas).
        for (var i = propIdxLocation; i < cPropCnt; i++)
        {
            int j = i - 1;
            dbgChange(nPropNames[i], sensProps[j].GetValue(sensA), sensProps[j].GetValue(sensB), lstRes);
        }
        return lstRes;
    }

    private string enFmt(float f)
    {
        // One decimal with en-US culture, so the decimal mark is always '.' whatever the UI
        // language; e.g. -40 gives "-40.0" and 99.9F gives "99.9".
        return f.ToString("F1", CultureInfo.CreateSpecificCulture("en-US"));
    }
}
