// Stand-ins for packages that the scripts only name in `using`: CnControls, Cinemachine, EControl,
// CodeStage.AntiCheat (ObscuredTypes, Storage), UnityStandardAssets.Utility. A namespace exists
// only with a type in it, so each holds an empty internal marker.
namespace CnControls { internal static class Marker { } }
namespace Cinemachine { internal static class Marker { } }
namespace EControl { internal static class Marker { } }
namespace CodeStage.AntiCheat.ObscuredTypes { internal static class Marker { } }
namespace CodeStage.AntiCheat.Storage { internal static class Marker { } }
namespace UnityStandardAssets.Utility { internal static class Marker { } }
