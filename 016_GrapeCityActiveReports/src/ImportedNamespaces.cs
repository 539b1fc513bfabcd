// The namespaces that part 016's Internal/EvaluationContextFactory.cs imports by using directives and that hold none
// of the classes it needs. Declared here so that those directives compile.
namespace GrapeCity.ActiveReports.Core.Document.Execution.Render { }
namespace GrapeCity.ActiveReports.Core.Document.PropertySerialization { }
namespace GrapeCity.ActiveReports.Core.Document.Rendering.Document { }
namespace GrapeCity.ActiveReports.Core.Drawing.Internal { }
namespace GrapeCity.ActiveReports.Core.Scripting.Interpretation { }
namespace GrapeCity.ActiveReports.Core.Utility { }
namespace GrapeCity.ActiveReports.Core.Rdl.Query.Internal { }
namespace GrapeCity.ActiveReports.Document.ColumnReport { }
namespace GrapeCity.ActiveReports.Exceptions { }
namespace GrapeCity.ActiveReports.Expressions.Utility { }
namespace GrapeCity.ActiveReports.Extensibility.Scripting { }
namespace GrapeCity.Enterprise.Data.Expressions.Parsing.Ast.ExpressionParsing { }
namespace GrapeCity.ActiveReports.ReportsCore.Localization { }
namespace GrapeCity.ActiveReports.Core.DataProviders.ParameterMetaData { }
