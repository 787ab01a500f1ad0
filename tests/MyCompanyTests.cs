using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Xunit;

namespace MyCompany.Tests
{

    // one class, so that the tests never share AutoCAD's state or standard input at the same time
    public class MyCompanyTests
    {
        [Fact]
        public void LoadAndUnloadReadTheCurrentProfile()
        {
            Application.SetSystemVariable("CPROFILE", "MyProfile");
            MyApp app = new MyApp();

            app.Initialize();
            Assert.Equal("MyProfile", DalnoLio.Acad.Workspace.GetCurrentProfile());
            app.Terminate();
        }

        [Fact]
        public void RotateViewTwistsTheViewAndEnterLeavesIt()
        {
            // 90 degrees twists the view to π/2 radians. The empty second line cancels the second
            // prompt, so the twist must stay at π/2.
            Console.SetIn(new StringReader("90\n\n"));
            MyCommands commands = new MyCommands();

            commands.StartRotateView();
            // Nine decimal places absorb rounding in the degree-to-radian conversion.
            Assert.Equal(Math.PI / 2, (double)Application.GetSystemVariable("VIEWTWIST"), 9);
            commands.StartRotateView();
            Assert.Equal(Math.PI / 2, (double)Application.GetSystemVariable("VIEWTWIST"), 9);
        }

    }  // end of MyCompanyTests class

}  // end of MyCompany.Tests namespace
