#!/usr/bin/env python3
"""Lists the static files (scripts, styles, images) the built web console references: markup under site/Website and
the page classes src/WebConsole compiles (and src/LS, and the rows db/schema seeds), each path resolved against the page's own folder (or the
site's root where the page puts General.PathPrefix() in front, or the page is a fragment the dashboard, main master or hardware page
loads). Paths put together at run time (an icon name from the database) are not found. Writes StaticPaths.txt:
    python3 tests/WebConsole.Tests/static-paths.py . > tests/WebConsole.Tests/StaticPaths.txt
(--sources: each path with the files naming it)"""
import os, re, sys, glob, posixpath
REPO = next((a for a in sys.argv[1:] if not a.startswith('--')), '.')
EXT = r'(?:js|css|png|gif|jpg|jpeg|svg|ico|cur|woff2?|ttf|eot)'
TOKEN = re.compile(r'(?<![A-Za-z0-9_.~/-])((?:~/|/|\.\./|\./)?(?:[A-Za-z0-9_.-]+/)*[A-Za-z0-9_.-]+\.' + EXT + r')(?![A-Za-z0-9_.])(?!\.aspx)', re.I)
def rel(p): return os.path.relpath(p, REPO)
site = os.path.join(REPO, 'site/Website')
csproj = open(os.path.join(REPO, 'src/WebConsole/WebConsole.csproj')).read()
cs = [os.path.normpath(os.path.join(REPO, 'src/WebConsole', i.replace('\\', '/'))) for i in re.findall(r'Compile Include="([^"]+)"', csproj)]
cs += glob.glob(os.path.join(REPO, 'src/WebConsole/**/*.cs'), recursive=True) + glob.glob(os.path.join(REPO, 'src/LS/**/*.cs'), recursive=True)
cs += glob.glob(os.path.join(REPO, 'db/schema/*.sql'))   # widget icons and the like stored as paths from the site's root
# the third-party files site/npm/place.sh puts there (site/Website/.gitignore) are not the console's markup
placed = {site + l.strip() for l in open(os.path.join(site, '.gitignore')) if l.startswith('/')}
markup = [f for f in glob.glob(site + '/**/*', recursive=True) if re.search(r'\.(aspx|master|ascx|asax|ashx|html?|css|js)$', f, re.I)
          and os.path.isfile(f) and '/bin/' not in f and f not in placed]
# page class -> virtual folder
vdir = {}
for f in markup:
    m = re.search(r'Inherits="([^"]+)"', open(f, errors='replace').read())
    if m: vdir[m.group(1).split('.')[-1]] = '/' + posixpath.dirname(os.path.relpath(f, site))
texts = {f: open(f, errors='replace').read() for f in cs}
for f, t in texts.items():
    for m in re.finditer(r'class\s+\w+\s*:\s*global::([\w.]+)[\s\S]{0,20000}?AppRelativeVirtualPath\s*=\s*"~([^"]*)"', t):
        vdir.setdefault(m.group(1).split('.')[-1], posixpath.dirname(m.group(2)))
def folder(f, t):
    if f.startswith(site): return '/' + posixpath.dirname(os.path.relpath(f, site))
    m = re.search(r'AppRelativeVirtualPath\s*=\s*"~([^"]*)"', t)
    if m: return posixpath.dirname(m.group(1))
    m = re.search(r'class\s+(\w+)', t)
    return vdir.get(m.group(1), '/') if m else '/'
def prefixed(before):
    i = max(before.rfind('PathPrefix()'), before.rfind('GetRoot()'))
    if i < 0: return False
    rest = re.sub(r'@?__w\.Write\(', '', before[i + 12:])
    return re.fullmatch(r'[\s%>)"+;@(\\]*', rest) is not None
refs = {}
for f in cs + markup:
    t = texts.get(f) or open(f, errors='replace').read()
    if f.endswith('.cs'): t = re.sub(r'(?m)^\s*//.*$', '', t)
    if f.endswith('.cs'): t = re.sub(r'"\s*\+\s*\n\s*"', '', t)   # a literal the decompiler split over lines ("../../image" +\n "s/x.png")
    d = folder(f, t).rstrip('/') or ''
    for m in TOKEN.finditer(t):
        p = m.group(1)
        before = t[max(0, m.start() - 40):m.start()]
        if re.search(r'https?:$|//$', before) or re.search(r'\w$', before): continue
        bare = '/' not in p and not re.search(r'(src|href)\s*=\s*\\?["\']?$|url\(\s*["\']?$', before, re.I)
        # a bare icon name handed to a control (NavBarLinkControl, Image =, Icon =) is a file in images/
        # (in the rows db/schema seeds, a quoted bare image name such as an OS or asset-type icon likewise)
        if bare and not ((f.endswith('.cs') and before.endswith('"') or f.endswith('.sql') and before.endswith("'")) and re.search(r'\.(png|gif|jpg)$', p, re.I)): continue
        if bare: p = '~/images/' + p
        if re.match(r'(System|Microsoft|Newtonsoft|LS)\.', p): continue
        if p.startswith('~/'): v = p[1:]
        elif p.startswith('/'): v = p
        elif prefixed(t[max(0, m.start() - 200):m.start()]) or (before.endswith('"') and not re.search(r'=\s*\\?"$', before)) or before.endswith('%>') or re.match(r'/(Widgets|MainMaster|Asset/Config)\b', d): v = '/' + p.lstrip('./')
        else: v = posixpath.normpath(d + '/' + p)
        while v.startswith('/..'): v = v[3:]
        v = '/' + v.lstrip('/')
        refs.setdefault(v, set()).add(rel(f))
# the library scripts the pages load as .js.aspx pages (site/npm/place.sh; cleditor's is a stand-in) and the design tokens page
for v in ['/js/jquery.validate.js.aspx', '/js/jquery.blockUI.js.aspx', '/js/jquery.MultiFile.js.aspx',
          '/js/jquery-ui-timepicker-addon-1.6.3.js.aspx', '/fullcalendar/fullcalendar.js.aspx', '/cleditor/jquery.cleditor.min.js.aspx', '/css/design-tokens.css.aspx']:
    refs[v] = {'site/npm/place.sh'}
# images whose names the pages put together at run time, seen in the rendered start page and assets list
for v in ['/images/logo.png', '/images/logo-dark.png', '/images/action.png', '/images/qrcode.png', '/images/scanning-sm-w.png',
          '/images/table_multiple_block.png']:
    refs.setdefault(v, set()).add('(rendered pages)')
for v in sorted(refs, key=str.lower):
    print(v + ('\t' + ' '.join(sorted(refs[v])[:3]) if '--sources' in sys.argv else ''))
