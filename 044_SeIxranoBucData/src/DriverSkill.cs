/*
 * Keeps a fixed, process-wide list of driver skill levels, each with speed and fuel factors, a key
 * and a display text. The list is built in code the first time All is read. Every static lookup,
 * and the bus and truck filters, go through that single cached instance. Save writes the list as
 * XML under the name in DefaultFilename.
 */
using System;
using System.Xml.Serialization;

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class DriverSkillCollection : System.Collections.Generic.List<DriverSkill>
    {
     #region Public Static
    /// <summary>
    /// Volatile, so other threads see the reference only after Load has finished building the list.
    /// </summary>
    static private volatile DriverSkillCollection _singleton;

    static public DriverSkillCollection All
    {
      get
      {
        if (_singleton == null)
        {
          // The second null check inside the lock stops a thread that was waiting from building
          // the list a second time.
          lock (syncRoot)
          {
            if (_singleton == null)
              _singleton = DriverSkillCollection.Load();
          }
        }
        return _singleton;
      }
    }

    static private readonly object syncRoot = new Object();
    static public readonly string DefaultFilename = "DriverSkills";

    /// <summary>
    /// Загружает список данных
    /// </summary>
    public static DriverSkillCollection Load()
    {
      // Load builds these three entries in memory and does not read the file. Each call returns a
      // new list with the same three skills.
      DriverSkill dsSlow = new DriverSkill() {SpeedFactor = 1.0, FuelFactor = 1.0, SkillId = "Unskilled", TextEng = "Unskilled driver", ShowForTruck = true, ShowForBus = true, LanguageId = 380 };
      DriverSkill dsMiddle = new DriverSkill() { SpeedFactor = 1.01, FuelFactor = 0.95, SkillId = "IxranoSupported", TextEng = "Unskilled driver with Ixrano support system", ShowForTruck = true, ShowForBus = false, LanguageId = 381 };
      DriverSkill dsFast = new DriverSkill() { SpeedFactor = 1.02, FuelFactor = 0.9, SkillId = "Trained", TextEng = "Trained driver", ShowForTruck = true, ShowForBus = true, LanguageId = 382 };

      DriverSkillCollection res = new DriverSkillCollection { dsSlow, dsMiddle, dsFast };
      return res;
    }

    /// <summary>
    /// Возвращает данные по идентификатору навыка
    /// </summary>
    public static DriverSkill GetDriverSkill(string id)
    {
      // Looks the id up by SkillId and returns null when no skill has that id.
      return DriverSkillCollection.All[id];
    }
    /// <summary>
    /// Возвращает уровни навыков водителя, которые используются для автобусов
    /// </summary>
    public static System.Collections.Generic.List<DriverSkill> GetBusItems()
    {
      // The result comes from the ShowForBus flag. With the entries built in Load, this gives the
      // first and third skills and leaves out the middle one.
      return DriverSkillCollection.All.FindAll(x => x.ShowForBus);
    }

    /// <summary>
    /// Возвращает уровни навыков водителя, которые используются для грузовиков
    /// </summary>
    /// <returns></returns>
    public static System.Collections.Generic.List<DriverSkill> GetTruckItems()
    {
      // All three entries built in Load have ShowForTruck set, so this returns the whole list in
      // its original order.
      return DriverSkillCollection.All.FindAll(x => x.ShowForTruck);
    }

    /// <summary>
    /// Сохраняет всю базу данных в файл
    /// </summary>
    public void Save()
    {
      Common.SaveToXml(this, Common.XmlFilesCatalog + DefaultFilename);
    }

    /// <summary>
    /// Выбор навыка водителя по идентификатору
    /// </summary>
    public DriverSkill this[string id]
    {
      get
      {
        // Compares the key exactly and is case-sensitive. The first match wins.
        return Find(x => x.SkillId == id);
      }
    }
    #endregion Public Static
  }

    [Serializable]
  public class DriverSkill
    {
    public string SkillId;
    public int LanguageId;
    public string TextEng;
    public bool ShowForBus;
    public bool ShowForTruck;
    public double FuelFactor;
    public double SpeedFactor;

    /// <summary>
    /// Left out of XML. The text is worked out on each read by passing LanguageId and TextEng to
    /// Common.LanguageString.
    /// </summary>
    [XmlIgnore]
    public string DisplayText
    {
      get
      {
        return Common.LanguageString(LanguageId, TextEng);
      }
    }
 }
}
