// Stand-in for the TeaCounseling service (it can't be reached from here), on 127.0.0.1:
// login.php checks id and password against data/accounts.json and each required field, chart.php answers
// data/chart.json, and pdf.php answers a one-page check sheet PDF that it writes for language_type 1 to 3.
using System.Text;
using System.Text.Json;

string data = Path.Combine(AppContext.BaseDirectory, "data");
string[] languages = { "Japanese", "English", "Chinese" };
var app = WebApplication.Create(args);

app.MapPost("/api/1/login.php", async (HttpRequest request) =>
{
	var form = await request.ReadFormAsync();
	string Missing(string field) => string.IsNullOrEmpty(form[field]) ? field + " is required. " : "";
	var answer = new Dictionary<string, object>
	{
		["error_msg"] = int.TryParse(form["language_type"], out int language) && language is >= 1 and <= 3 ? "" : "language_type is not valid. ",
		["id_error_msg"] = Missing("id"),
		["password_error_msg"] = Missing("password"),
		["device_name_error_msg"] = Missing("device_name"),
		["device_type_id_error_msg"] = Missing("device_type_id"),
		["duid_error_msg"] = Missing("duid")
	};
	var accounts = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(data, "accounts.json")));
	bool valid = answer.Values.All(message => (string)message == "");
	bool signedIn = valid && accounts.TryGetValue(form["id"].ToString(), out var password) && password == form["password"];
	if (valid && !signedIn)
	{
		answer["error_msg"] = "The ID or password is wrong.";
	}
	answer["status"] = signedIn ? 1 : 2;
	return Results.Json(answer);
});

app.MapGet("/api/1/chart.php", () => Results.Text(File.ReadAllText(Path.Combine(data, "chart.json")), "application/json"));

app.MapGet("/api/1/pdf.php", (int? language_type) => language_type is >= 1 and <= 3
	? Results.File(Pdf("Check sheet (" + languages[language_type.Value - 1] + ")"), "application/pdf")
	: Results.NotFound());

app.Run();

static byte[] Pdf(string title)
{
	string text = "BT /F1 24 Tf 72 760 Td (" + title + ") Tj ET";
	string[] objects =
	{
		"<< /Type /Catalog /Pages 2 0 R >>",
		"<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
		"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
		"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
		"<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream"
	};
	var pdf = new StringBuilder("%PDF-1.4\n");
	var offsets = new List<int>();
	for (int i = 0; i < objects.Length; i++)
	{
		offsets.Add(pdf.Length);
		pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
	}
	int xref = pdf.Length;
	pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
	offsets.ForEach(offset => pdf.Append(offset.ToString("D10")).Append(" 00000 n \n"));
	pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
	return Encoding.ASCII.GetBytes(pdf.ToString());
}
