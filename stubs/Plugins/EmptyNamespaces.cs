// Stands in for SDKs the game imports with `using` but calls nothing of (Facebook, DOTween, the
// ConsoliAds helper assemblies): empty namespaces so the using lines resolve. `Firebase` comes from
// FirebaseAnalytics.cs.
namespace Facebook.Unity { internal static class FacebookUnityNamespace { } }

namespace DG.Tweening { internal static class DGTweeningNamespace { } }

namespace ConsoliDLL { internal static class ConsoliDLLNamespace { } }

namespace ConsoliLT { internal static class ConsoliLTNamespace { } }

namespace ConsoliPlayTemplateProject { internal static class ConsoliPlayTemplateProjectNamespace { } }
