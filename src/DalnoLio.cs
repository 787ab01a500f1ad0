using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace DalnoLio.Acad
{

    public static class Workspace
    {
        // returns the name of the active AutoCAD profile
        public static string GetCurrentProfile()
        {
            return (string)Application.GetSystemVariable("CPROFILE");
        }

    }  // end of Workspace class


    public static class Views
    {
        // asks for an angle and twists the current view to it; Enter or Esc leaves the view as it was
        public static void RotateView()
        {
            Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptDoubleResult angle = editor.GetAngle("\nSpecify view rotation angle: ");
            if (angle.Status != PromptStatus.OK)
            {
                return;
            }

            using (ViewTableRecord view = editor.GetCurrentView())
            {
                // GetAngle gives radians, which ViewTwist takes unchanged.
                view.ViewTwist = angle.Value;
                // GetCurrentView hands out a copy, so the new twist takes effect only once the
                // record is passed back here.
                editor.SetCurrentView(view);
            }

        }  // end of RotateView()

    }  // end of Views class


}  // end of DalnoLio.Acad namespace
