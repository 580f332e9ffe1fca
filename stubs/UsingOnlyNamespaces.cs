// Stand-in for namespaces of outside packages that this project names only in `using` lines
// (CnControls, Joystick_Pack): empty declarations, so that those lines compile.
namespace CnControls { }
namespace Joystick_Pack { }
