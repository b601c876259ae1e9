/*
 * Writes the controls held by the PmControls instance from the IoC container to a text file on the
 * desktop. The file has three sections, for buttons, numeric-value controls and binary-value
 * controls, each with a heading line framed by a separator line. Each control becomes one
 * formatted line with its 1-based position in its section, its index number, its name, its
 * composite ID and its current string value. File.WriteAllLines overwrites any existing file with
 * that path.
 */
using GalaSoft.MvvmLight.Ioc;
using MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL;
using Shared.Abstract;
using Shared.Enumerations;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Ui.Core;

namespace Ui.Helpers
{
  public partial class ControlsListWriter
  {
    /// <summary>
    /// Resolved once in the constructor from SimpleIoc.Default, so a PmControls must already be
    /// registered when a writer is created.
    /// </summary>
    private PmControls _controls;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteToFile()
    {
      List<string> lines = new List<string>();
      // The string with id 109556 is added before and after every section heading.
      lines.Add((string) ControlsListWriter.GetString(109556));
      lines.Add((string) ControlsListWriter.GetString(185394));
      lines.Add((string) ControlsListWriter.GetString(109556));
      this.AddControlLines(lines, this._controls.GetControlsListByType(PMControlType.Button));
      lines.Add((string) ControlsListWriter.GetString(109556));
      lines.Add((string) ControlsListWriter.GetString(185498));
      lines.Add((string) ControlsListWriter.GetString(109556));
      this.AddControlLines(lines, this._controls.GetControlsListByType(PMControlType.NumVal));
      lines.Add((string) ControlsListWriter.GetString(109556));
      lines.Add((string) ControlsListWriter.GetString(185518));
      lines.Add((string) ControlsListWriter.GetString(109556));
      this.AddControlLines(lines, this._controls.GetControlsListByType(PMControlType.BinVal));
      // The desktop folder and the file name are joined by plain concatenation, not Path.Combine,
      // so no separator is inserted between them.
      File.WriteAllLines((string) ControlsListWriter.Concat(ControlsListWriter.GetFolderPath(Environment.SpecialFolder.Desktop), ControlsListWriter.GetString(185532)), (IEnumerable<string>) lines);
    }

    private void AddControlLines(List<string> lines, List<IControl> controls)
    {
      // An empty list adds no lines, so that section consists of its heading and separators only.
      for (int index = 0; index < ControlsListWriter.GetCount((object) controls); ++index)
      {
        string name = (string) ControlsListWriter.GetControlName((object) controls[index]);
        // Five arguments fill the format string. For example, the third control in a section gets
        // position 3 from index + 1, followed by its index number and composite ID, both looked up
        // by the control's name.
        lines.Add((string) ControlsListWriter.Format(ControlsListWriter.GetString(185414), (object) new object[5]
        {
          (object) (index + 1),
          (object) this._controls.GetIndexNumber(name),
          (object) name,
          (object) ControlsListWriter.GetId((object) this._controls.GetCompositeId(name)),
          ControlsListWriter.GetValue((object) controls[index])
        }));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ControlsListWriter()
    {
      ControlsListWriter.InitializeRuntime();
      this._controls = SimpleIoc.Default.GetInstance<PmControls>();
      ControlsListWriter.fti((object) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetString(int id) => OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetControlName(object control) => ((IControl) control).ControlName;

    /// <summary>
    /// Only the ID field of the composite ID is written to the file.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static uint GetId(object compositeId) => ((CompositeID) compositeId).ID;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetValue(object control) => ((IControl) control).ControlStrValue;

    /// <summary>
    /// The argument array is passed as object[], so each element fills one format placeholder in
    /// order.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Format(object format, object args) => string.Format((string) format, (object[]) args);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetCount(object controls) => ((List<IControl>) controls).Count;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFolderPath(
      Environment.SpecialFolder folder)
    {
      return Environment.GetFolderPath(folder);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Concat(object first, object second) => string.Concat((string) first, (string) second);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeRuntime() => GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.AGMEKOCNMAIFOKGEFIDDPJLEIDAMEPIBNCIC();
  }
}
