namespace AlbeZo.WelteDor.Engine.WelteDorAdvisorService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1366")]
    public delegate void GetESRBRatingCompletedEventHandler(object sender, GetESRBRatingCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1366")]
    public delegate void GetESRBRatingExCompletedEventHandler(object sender, GetESRBRatingExCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1366")]
    public delegate void GetESRBGameDetailCompletedEventHandler(object sender, GetESRBGameDetailCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1366")]
    public delegate void GetESRBGameDetailExCompletedEventHandler(object sender, GetESRBGameDetailExCompletedEventArgs e);
}
