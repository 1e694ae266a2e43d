// Stand-ins for packages that src/ imports but never uses a member of: empty namespaces.
namespace DG.Tweening { }
namespace MEC { }
namespace Michsky.MUIP { }
namespace MoreMountains.Feedbacks { }
namespace CerberusPub { }
namespace Helpers { }
