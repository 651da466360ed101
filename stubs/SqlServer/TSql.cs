// Stand-in for SQL Server: turns the T-SQL this program sends into SQLite's dialect.
using System.Text;
using System.Text.RegularExpressions;

public class Token
{
    public string Text;
    public char Kind; // w: white space, s: string, i: identifier or keyword, n: number, p: parameter, o: other
    public Token(string text, char kind) { Text = text; Kind = kind; }
    public override string ToString() => Text;
    public string Name => Kind == 'i' ? Text.Trim('[', ']') : Text;
    public bool Is(string word) => Kind == 'i' && Text.Equals(word, StringComparison.OrdinalIgnoreCase);
}

public class TSql
{
    /// <summary>Column names whose declared type is text, to tell string + from numeric +.</summary>
    readonly HashSet<string> textColumns;
    readonly Func<string, bool> isTextParameter;
    List<Token> t;

    public TSql(HashSet<string> textColumns, Func<string, bool> isTextParameter)
    {
        this.textColumns = textColumns;
        this.isTextParameter = isTextParameter;
    }

    public static List<Token> Tokenize(string sql)
    {
        var list = new List<Token>();
        int i = 0;
        while (i < sql.Length)
        {
            char c = sql[i];
            int start = i;
            if (char.IsWhiteSpace(c))
            {
                while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                list.Add(new Token(sql[start..i], 'w'));
            }
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                while (i < sql.Length && sql[i] != '\n') i++;
                list.Add(new Token(" ", 'w'));
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var s = new StringBuilder("'");
                i++;
                while (i < sql.Length)
                {
                    if (sql[i] == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'') { s.Append("''"); i += 2; }
                    else if (sql[i] == '\'') { i++; break; }
                    else s.Append(sql[i++]);
                }
                list.Add(new Token(s.Append('\'').ToString(), 's'));
            }
            else if (c == '[')
            {
                while (i < sql.Length && sql[i] != ']') i++;
                i++;
                list.Add(new Token(sql[start..i], 'i'));
            }
            else if (c == '@')
            {
                i++;
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@')) i++;
                list.Add(new Token(sql[start..i], 'p'));
            }
            else if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                list.Add(new Token(sql[start..i], 'i'));
            }
            else if (char.IsDigit(c))
            {
                while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                list.Add(new Token(sql[start..i], 'n'));
            }
            else if (c == ':' && i + 1 < sql.Length && sql[i + 1] == ':') { i += 2; list.Add(new Token("::", 'o')); }
            else if ((c == '<' || c == '>' || c == '!') && i + 1 < sql.Length && (sql[i + 1] == '=' || sql[i + 1] == '>'))
            {
                i += 2;
                list.Add(new Token(sql[start..i], 'o'));
            }
            else { i++; list.Add(new Token(c.ToString(), 'o')); }
        }
        return list;
    }

    /// <summary>The index of the next token that is not white space, or -1.</summary>
    int Next(int i)
    {
        for (i++; i < t.Count; i++) if (t[i].Kind != 'w') return i;
        return -1;
    }

    int Previous(int i)
    {
        for (i--; i >= 0; i--) if (t[i].Kind != 'w') return i;
        return -1;
    }

    /// <summary>The index of the parenthesis that closes the one at i.</summary>
    int Close(int i)
    {
        int depth = 0;
        for (; i < t.Count; i++)
        {
            if (t[i].Text == "(") depth++;
            else if (t[i].Text == ")" && --depth == 0) return i;
        }
        return t.Count - 1;
    }

    string Join(int from, int to) => string.Concat(t.Skip(from).Take(to - from).Select(x => x.Text));

    void Replace(int from, int to, string text)
    {
        t.RemoveRange(from, to - from);
        t.Insert(from, new Token(text, 'x'));
    }

    public string Translate(string sql)
    {
        t = Tokenize(sql);
        // [dbo].[Name] is SQLite's schema syntax: the one database here has no dbo schema.
        for (int i = 0; i < t.Count; i++)
        {
            int dot = Next(i);
            if (t[i].Kind == 'i' && t[i].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && dot > 0 && t[dot].Text == ".")
                t.RemoveRange(i, dot - i + 1);
        }
        for (int i = 0; i < t.Count; i++)
        {
            // changes() counts only the rows the last INSERT, UPDATE or DELETE wrote, not rows a
            // SELECT returned; length counts the trailing spaces LEN drops; and GETDATE's
            // replacement gives text, not a datetime value.
            var k = t[i];
            if (k.Kind == 'i' && k.Name.Equals("geography", StringComparison.OrdinalIgnoreCase) && Next(i) > 0 && t[Next(i)].Text == "::")
            {
                int name = Next(Next(i));
                Replace(i, name + 1, "geo_from_text");
            }
            else if (k.Is("SCOPE_IDENTITY") || k.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
            {
                // last_insert_rowid() lasts for the whole connection, is 0 before any insert and
                // changes on an insert into any table, unlike SCOPE_IDENTITY.
                int end = k.Kind == 'p' ? i + 1 : Close(Next(i)) + 1;
                Replace(i, end, "last_insert_rowid()");
            }
            else if (k.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) Replace(i, i + 1, "changes()");
            else if (k.Is("GETDATE")) Replace(i, Close(Next(i)) + 1, "strftime('%Y-%m-%d %H:%M:%f','now','localtime')");
            else if (k.Is("LEN")) k.Text = "length";
            else if (k.Is("ISNULL")) k.Text = "ifnull";
        }
        Separate();
        GeographyMembers();
        Conversions();
        Top();
        Concatenation();
        CreateTable();
        return string.Concat(t.Select(x => x.Text));
    }

    /// <summary>x.Lat, x.Long and x.STDistance(y) on a geography column become SQLite functions.</summary>
    void GeographyMembers()
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Kind != 'i' || i == 0 || t[i - 1].Text != ".") continue;
            string member = t[i].Name;
            bool lat = member.Equals("Lat", StringComparison.OrdinalIgnoreCase), lng = member.Equals("Long", StringComparison.OrdinalIgnoreCase);
            bool distance = member.Equals("STDistance", StringComparison.OrdinalIgnoreCase);
            if (!lat && !lng && !distance) continue;
            int start = i - 2;
            while (start >= 2 && t[start - 1].Text == "." && t[start - 2].Kind == 'i') start -= 2;
            string target = Join(start, i - 1);
            if (distance)
            {
                int open = Next(i), close = Close(open);
                string argument = Join(open + 1, close);
                Replace(start, close + 1, "geo_distance(" + target + ", " + argument + ")");
            }
            else Replace(start, i + 1, (lat ? "geo_lat(" : "geo_long(") + target + ")");
            i = start;
        }
    }

    static string SqliteType(string type)
    {
        type = type.ToLowerInvariant();
        if (type.Contains("char") || type.Contains("text") || type.Contains("uniqueidentifier")) return "TEXT";
        // In casts, bit becomes a plain INTEGER that keeps values other than 0 and 1, and decimal,
        // numeric and money become floating-point REAL, unlike SQL Server's exact types.
        if (type.Contains("int") || type == "bit") return "INTEGER";
        if (type.Contains("float") || type.Contains("real") || type.Contains("decimal") || type.Contains("numeric") || type.Contains("money")) return "REAL";
        if (type.Contains("binary") || type == "image") return "BLOB";
        return null;
    }

    /// <summary>The index of the first comma outside parentheses from i on, or end.</summary>
    int NextComma(int i, int end)
    {
        for (int depth = 0; i < end; i++)
        {
            if (t[i].Text == "(") depth++;
            else if (t[i].Text == ")") depth--;
            else if (t[i].Text == "," && depth == 0) break;
        }
        return i;
    }

    /// <summary>CONVERT(type, x) and CAST(x AS type) in SQLite's terms; dates stay text of one form.</summary>
    void Conversions()
    {
        for (int i = t.Count - 1; i >= 0; i--)
        {
            bool convert = t[i].Is("CONVERT"), cast = t[i].Is("CAST");
            if (!convert && !cast) continue;
            int open = Next(i);
            if (open < 0 || t[open].Text != "(") continue;
            int close = Close(open);
            string type, value;
            if (convert)
            {
                int comma = NextComma(open + 1, close);
                type = Join(open + 1, comma).Trim();
                value = Join(comma + 1, NextComma(comma + 1, close));
            }
            else
            {
                int @as = close;
                for (int j = close - 1, depth = 0; j > open; j--)
                {
                    if (t[j].Text == ")") depth++;
                    else if (t[j].Text == "(") depth--;
                    else if (depth == 0 && t[j].Is("AS")) { @as = j; break; }
                }
                value = Join(open + 1, @as);
                type = Join(@as + 1, close).Trim();
            }
            // Lengths such as varchar(10) are dropped, so nothing is truncated; CONVERT's style
            // argument is not read; and a datetime conversion leaves the value unparsed and
            // unchecked.
            string name = Regex.Replace(type, @"\s*\(.*", "").Trim('[', ']').ToLowerInvariant();
            string result;
            if (name == "date") result = "strftime('%Y-%m-%d 00:00:00.000', " + value + ")";
            else if (name.StartsWith("datetime") || name == "smalldatetime") result = "(" + value + ")";
            else result = "CAST(" + value + " AS " + (SqliteType(name) ?? "TEXT") + ")";
            Replace(i, close + 1, result);
        }
    }

    /// <summary>TOP (n) goes, and LIMIT n closes the same SELECT.</summary>
    void Top()
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("TOP")) continue;
            // PERCENT and WITH TIES are not handled.
            int n = Next(i), after;
            string count;
            if (t[n].Text == "(") { int close = Close(n); count = Join(n + 1, close); after = close + 1; }
            else { count = t[n].Text; after = n + 1; }
            t.RemoveRange(i, after - i);
            int depth = 0, end = i;
            for (; end < t.Count; end++)
            {
                if (t[end].Text == "(") depth++;
                else if (t[end].Text == ")") { if (depth == 0) break; depth--; }
                else if (depth == 0 && (t[end].Text == ";" || t[end].Is("UNION") || t[end].Is("EXCEPT") || t[end].Is("INTERSECT"))) break;
            }
            t.Insert(end, new Token(" LIMIT " + count + " ", 'x'));
        }
    }

    /// <summary>Statements of a batch that stand apart on their own lines get a ; between them.</summary>
    void Separate()
    {
        // Statements are split only by a blank line before SELECT, INSERT, UPDATE or DELETE, so
        // statements on adjacent lines stay joined, though SQL Server needs no separator.
        int depth = 0;
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Text == "(") depth++;
            else if (t[i].Text == ")") depth--;
            else if (depth == 0 && t[i].Kind == 'w' && t[i].Text.Count(c => c == '\n') > 1 && StartsStatement(Next(i)) && Previous(i) >= 0 && t[Previous(i)].Text != ";")
                t.Insert(i++, new Token(";", 'o'));
        }
    }

    bool StartsStatement(int i) => i >= 0 && (t[i].Is("SELECT") || t[i].Is("INSERT") || t[i].Is("UPDATE") || t[i].Is("DELETE"));

    bool IsText(int i)
    {
        if (i < 0) return false;
        var k = t[i];
        if (k.Kind == 's') return true;
        if (k.Kind == 'p') return isTextParameter(k.Text);
        // Columns are matched by name across all tables, so a numeric column that shares its name
        // with a text column elsewhere makes + concatenate, unlike SQL Server.
        if (k.Kind == 'i') return textColumns.Contains(k.Name.ToLowerInvariant());
        if (k.Text == ")")
        {
            // A parenthesised concatenation, converted before this one.
            int depth = 0;
            for (int j = i; j >= 0; j--)
            {
                if (t[j].Text == ")") depth++;
                else if (t[j].Text == "(" && --depth == 0) return false;
                else if (depth == 1 && t[j].Text == "||") return true;
            }
        }
        return k.Kind == 'x' && k.Text.StartsWith("CAST(") && k.Text.EndsWith(" AS TEXT)");
    }

    /// <summary>+ between strings is concatenation, || in SQLite.</summary>
    void Concatenation()
    {
        for (int i = 0; i < t.Count; i++)
        {
            int before = Previous(i);
            bool unary = before < 0 || (t[before].Kind == 'o' && t[before].Text != ")") || t[before].Is("SELECT");
            if (t[i].Text == "+" && !unary && (IsText(before) || IsText(Next(i)))) t[i].Text = "||";
        }
    }

    /// <summary>An IDENTITY key becomes SQLite's autoincrementing row id; (MAX) lengths a number; text
    /// compares without case, as in SQL Server's default collation.</summary>
    void CreateTable()
    {
        if (!t.Any(x => x.Is("CREATE"))) return;
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Kind == 'i' && Regex.IsMatch(t[i].Text, "^N?(VAR)?CHAR$|^NTEXT$", RegexOptions.IgnoreCase))
            {
                int open = Next(i), end = open >= 0 && t[open].Text == "(" ? Close(open) : i;
                // SQLite's NOCASE folds only ASCII letters, unlike SQL Server's case-insensitive
                // collations.
                t.Insert(end + 1, new Token(" COLLATE NOCASE", 'x'));
            }
            // IDENTITY's seed and increment are ignored, and an identity column that is not
            // followed directly by PRIMARY KEY gets no automatic values.
            if (t[i].Is("IDENTITY"))
            {
                int open = Next(i), end = open >= 0 && t[open].Text == "(" ? Close(open) + 1 : i + 1;
                int type = Previous(i);
                t[type].Text = "INTEGER";
                int primary = Next(end - 1), key = primary >= 0 ? Next(primary) : -1;
                if (primary >= 0 && t[primary].Is("PRIMARY") && t[key].Is("KEY"))
                    Replace(i, key + 1, "PRIMARY KEY AUTOINCREMENT");
                else Replace(i, end, "");
            }
            else if (t[i].Is("MAX") && i > 0 && t[i - 1].Text == "(" && Next(i) > 0 && t[Next(i)].Text == ")") t[i].Text = "2147483647";
        }
    }
}
